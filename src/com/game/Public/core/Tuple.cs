namespace com.game.Public.core
{
    /// <summary>
    /// Values handed along together (a button's label and handler, a slot's grid and indices);
    /// item1, item2, ... in the order given.
    /// </summary>
    public class Tuple<T1, T2>
    {
        public T1 item1;
        public T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
    }

    public class Tuple<T1, T2, T3>
    {
        public T1 item1;
        public T2 item2;
        public T3 item3;

        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }
    }

    public class Tuple<T1, T2, T3, T4, T5>
    {
        public T1 item1;
        public T2 item2;
        public T3 item3;
        public T4 item4;
        public T5 item5;

        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }
    }
}
