// Stand-in for the game's server: listens on the loopback address, decodes the client's frames
// and answers them from a script; optionally serves files over HTTP GET (server list, notices).
// Usage: GameServer [--port N] [--script FILE] [--http N] [--files DIR]
// or the env vars GAME_SERVER_PORT, GAME_SERVER_SCRIPT, GAME_SERVER_HTTP_PORT, GAME_SERVER_FILES.
// Port 0 takes a free port; the "listening" line gives it.
namespace GameServerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            string scriptPath = Environment.GetEnvironmentVariable("GAME_SERVER_SCRIPT")
                ?? Path.Combine(AppContext.BaseDirectory, "default.script");
            string httpPort = Environment.GetEnvironmentVariable("GAME_SERVER_HTTP_PORT");
            string files = Environment.GetEnvironmentVariable("GAME_SERVER_FILES");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = args[i + 1]; break;
                    case "--script": scriptPath = args[i + 1]; break;
                    case "--http": httpPort = args[i + 1]; break;
                    case "--files": files = args[i + 1]; break;
                }
            }
            if (string.IsNullOrEmpty(port))
            {
                Console.Error.WriteLine("usage: GameServer --port N [--script FILE] [--http N] [--files DIR] (or GAME_SERVER_PORT ...)");
                return 2;
            }
            Script script = Script.Load(scriptPath);
            Console.WriteLine("script " + scriptPath + ": " + script.Rules.Count + " rules");
            if (!string.IsNullOrEmpty(httpPort))
            {
                HttpFiles.Start(int.Parse(httpPort), files ?? Path.GetDirectoryName(Path.GetFullPath(scriptPath)));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("listening on " + listener.LocalEndpoint);
            while (true)
            {
                Socket client = listener.AcceptSocket();
                Connection connection = new Connection(client, script);
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client. Frames both ways: length(2, = frame size - 2) | checksum(4) | sequence(2) |
    /// command(2) | body, numbers high byte first; the checksum covers the frame from the
    /// sequence on and is used only while the key is not 0, as the client does.
    /// </summary>
    internal class Connection
    {
        private Socket socket;
        private Script script;
        private uint key;
        private int seq;
        private string name;
        /// <summary>The `later` frames of the last request's rule, sent after the next request.</summary>
        private List<Reply> later = new List<Reply>();
        /// <summary>The `once` rules this connection has had answered.</summary>
        private HashSet<Rule> spent = new HashSet<Rule>();
        /// <summary>The commands of the requests this connection has had answered, each with its
        /// last request's body.</summary>
        private Dictionary<uint, byte[]> answered = new Dictionary<uint, byte[]>();
        /// <summary>The counters the rules' `add` statements keep, by name.</summary>
        private Dictionary<string, long> counters = new Dictionary<string, long>();

        public Connection(Socket socket, Script script)
        {
            this.socket = socket;
            this.script = script;
            key = script.Crypto;
            name = socket.RemoteEndPoint.ToString();
        }

        public void Run()
        {
            Console.WriteLine(name + " connected");
            try
            {
                Rule rule = script.FindConnect();
                if (rule == null || Apply(rule, new byte[0]))
                {
                    ReadFrames();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(name + ": " + e.Message);
            }
            socket.Close();
            Console.WriteLine(name + " closed");
        }

        private void ReadFrames()
        {
            byte[] head = new byte[2];
            while (ReadFull(head, 0, 2))
            {
                int len = (head[0] << 8) | head[1];
                byte[] frame = new byte[len + 2];
                head.CopyTo(frame, 0);
                if (len < 8 || !ReadFull(frame, 2, len))
                {
                    return;
                }
                uint cmd = (uint) ((frame[8] << 8) | frame[9]);
                byte[] body = new byte[frame.Length - 10];
                Array.Copy(frame, 10, body, 0, body.Length);
                if (key != 0 && Checksum(frame, 6, key) != Number(frame, 2, 4))
                {
                    Console.WriteLine(name + " <- " + Script.CommandName(cmd) + " bad checksum, dropped");
                    continue;
                }
                Console.WriteLine(name + " <- " + Script.CommandName(cmd) + " " + BitConverter.ToString(body));
                Rule rule = script.Find(cmd, body, spent, answered.Keys, counters);
                List<Reply> due = later;
                later = new List<Reply>();
                if (rule == null)
                {
                    Console.WriteLine(name + " no rule for " + Script.CommandName(cmd));
                }
                else if (!Apply(rule, body))
                {
                    return;
                }
                Send(due);
            }
        }

        /// <summary>Adds the rule's numbers to the counters and sends its replies, with the request's
        /// values and counters they take (a once rule is spent, its command answered); false when
        /// the rule closes the connection.</summary>
        private bool Apply(Rule rule, byte[] request)
        {
            if (rule.Once)
            {
                spent.Add(rule);
            }
            answered[rule.Cmd] = request;
            foreach (KeyValuePair<string, long> add in rule.Adds)
            {
                string counter = Script.CounterName(add.Key, request);
                counters[counter] = (counters.TryGetValue(counter, out long n) ? n : 0) + add.Value;
            }
            Send(rule.Replies.ConvertAll(r => r.For(request, answered, counters)));
            later.AddRange(rule.Later.ConvertAll(r => r.For(request, answered, counters)));
            if (rule.SetsCrypto)
            {
                key = rule.Crypto;
            }
            return !rule.Close;
        }

        private void Send(List<Reply> replies)
        {
            foreach (Reply reply in replies)
            {
                Console.WriteLine(name + " -> " + Script.CommandName(reply.Cmd) + " " + BitConverter.ToString(reply.Body));
                socket.Send(Frame(reply.Cmd, reply.Body));
            }
        }

        private byte[] Frame(uint cmd, byte[] body)
        {
            byte[] frame = new byte[10 + body.Length];
            seq = seq >= 0xffff ? 1 : seq + 1;
            Put(frame, 0, (uint) frame.Length - 2, 2);
            Put(frame, 6, (uint) seq, 2);
            Put(frame, 8, cmd, 2);
            body.CopyTo(frame, 10);
            if (key != 0)
            {
                Put(frame, 2, Checksum(frame, 6, key), 4);
            }
            return frame;
        }

        /// <summary>FNV-1a of buf from offset on, its start value mixed with the key.</summary>
        private static uint Checksum(byte[] buf, int offset, uint key)
        {
            uint sum = 2166136261u ^ key;
            for (int i = offset; i < buf.Length; i++)
            {
                sum = (sum ^ buf[i]) * 16777619u;
            }
            return sum;
        }

        private static void Put(byte[] buf, int offset, uint value, int count)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                buf[offset + i] = (byte) value;
                value >>= 8;
            }
        }

        private static uint Number(byte[] buf, int offset, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | buf[offset + i];
            }
            return value;
        }

        private bool ReadFull(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = socket.Receive(buffer, offset, count, SocketFlags.None);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
                count -= n;
            }
            return true;
        }
    }

    /// <summary>
    /// Serves the files of one folder over HTTP GET (the client's server list and notices).
    /// </summary>
    internal static class HttpFiles
    {
        public static void Start(int port, string folder)
        {
            folder = Path.GetFullPath(folder);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + IPAddress.Loopback + ":" + port + "/");
            listener.Start();
            Console.WriteLine("http on port " + port + " from " + folder);
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                    bool found = path.StartsWith(folder) && File.Exists(path);
                    Console.WriteLine("http GET " + context.Request.Url.AbsolutePath + (found ? "" : " not found"));
                    context.Response.StatusCode = found ? 200 : 404;
                    if (found)
                    {
                        byte[] bytes = File.ReadAllBytes(path);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }
    }
}
