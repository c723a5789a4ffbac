/*
 * Creates the concrete socket behind the ISocket interface.
 */
using com.net.interfaces;
namespace com.net
{
    public class NetFactory
    {
        public NetFactory()
        {
        }

        public static ISocket newSocket()
        {
            return new NetSocket();
        }
    }
}
