// Stand-in for the game's server: the reply script (which frames answer which request) and the
// typed values of its lines. default.script describes the format.
namespace GameServerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    internal class Reply
    {
        public uint Cmd;
        public byte[] Body;
        /// <summary>Values taken from the request: (place in Body, place in the request, bytes,
        /// command of an earlier request taken instead, 0: this one; a number taken off it).</summary>
        public List<int[]> Copies = new List<int[]>();
        /// <summary>Counters read: their names, each with (place in Body, bytes, a number added).</summary>
        public List<KeyValuePair<string, int[]>> Counts = new List<KeyValuePair<string, int[]>>();

        /// <summary>This reply with the request's values put in, or an earlier request's of those
        /// answered (an unanswered one's stay 0), and the connection's counters; itself when it
        /// takes none.</summary>
        public Reply For(byte[] request, IDictionary<uint, byte[]> answered, IDictionary<string, long> counters)
        {
            if (Copies.Count == 0 && Counts.Count == 0)
            {
                return this;
            }
            Reply reply = new Reply { Cmd = Cmd, Body = (byte[]) Body.Clone() };
            foreach (int[] copy in Copies)
            {
                byte[] from = request;
                if (copy[3] == 0 || answered.TryGetValue((uint) copy[3], out from))
                {
                    ulong n = 0;
                    for (int i = 0; i < copy[2]; i++) n = n << 8 | from[copy[1] + i];
                    n -= (ulong) copy[4];
                    for (int i = copy[2] - 1; i >= 0; i--, n >>= 8) reply.Body[copy[0] + i] = (byte) n;
                }
            }
            foreach (KeyValuePair<string, int[]> count in Counts)
            {
                counters.TryGetValue(Script.CounterName(count.Key, request), out long n);
                n += count.Value[2];
                for (int i = count.Value[1] - 1; i >= 0; i--, n >>= 8) reply.Body[count.Value[0] + i] = (byte) n;
            }
            return reply;
        }
    }

    internal class Rule
    {
        public bool OnConnect;
        public uint Cmd;
        public byte[] Prefix;
        public List<Reply> Replies = new List<Reply>();
        public List<Reply> Later = new List<Reply>();
        public bool SetsCrypto;
        public uint Crypto;
        public bool Close;
        /// <summary>Answers once a connection; a later match falls to the next rule.</summary>
        public bool Once;
        /// <summary>Answers only after a request of this command was answered (0: always).</summary>
        public uint After;
        /// <summary>Numbers added to the connection's counters (by name) before the replies.</summary>
        public List<KeyValuePair<string, long>> Adds = new List<KeyValuePair<string, long>>();
        /// <summary>Counters (by name) that must hold these numbers for the rule to answer.</summary>
        public List<KeyValuePair<string, long>> Whens = new List<KeyValuePair<string, long>>();
    }

    internal class Script
    {
        /// <summary>Checksum key from the start of a connection.</summary>
        public uint Crypto;
        public List<Rule> Rules = new List<Rule>();

        public static Script Load(string path)
        {
            Script script = new Script();
            Rule rule = null;
            string[] lines = File.ReadAllLines(path);
            for (int n = 0; n < lines.Length; n++)
            {
                if (lines[n].TrimStart().StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    List<string> t = Tokenize(lines[n]);
                    if (t.Count == 0)
                    {
                        continue;
                    }
                    if (t[0] == "on")
                    {
                        rule = new Rule();
                        rule.OnConnect = t[1] == "connect";
                        rule.Cmd = rule.OnConnect ? 0 : ParseCommand(t[1]);
                        rule.Prefix = Encode(t, 2);
                        script.Rules.Add(rule);
                    }
                    else if (t[0] == "crypto" && rule == null)
                    {
                        script.Crypto = uint.Parse(t[1]);
                    }
                    else if (rule == null)
                    {
                        throw new FormatException("'" + t[0] + "' outside a rule");
                    }
                    else if (t[0] == "reply" || t[0] == "later")
                    {
                        Reply reply = new Reply();
                        reply.Cmd = ParseCommand(t[1]);
                        reply.Body = Encode(t, 2, reply.Copies, reply.Counts);
                        (t[0] == "reply" ? rule.Replies : rule.Later).Add(reply);
                    }
                    else if (t[0] == "crypto")
                    {
                        rule.SetsCrypto = true;
                        rule.Crypto = uint.Parse(t[1]);
                    }
                    else if (t[0] == "close")
                    {
                        rule.Close = true;
                    }
                    else if (t[0] == "once")
                    {
                        rule.Once = true;
                    }
                    else if (t[0] == "after")
                    {
                        rule.After = ParseCommand(t[1]);
                    }
                    else if (t[0] == "add")
                    {
                        rule.Adds.Add(new KeyValuePair<string, long>(t[1], long.Parse(t[2], CultureInfo.InvariantCulture)));
                    }
                    else if (t[0] == "when")
                    {
                        rule.Whens.Add(new KeyValuePair<string, long>(t[1], long.Parse(t[2], CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        throw new FormatException("unknown statement '" + t[0] + "'");
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(path + ":" + (n + 1) + ": " + e.Message);
                }
            }
            return script;
        }

        /// <summary>The connect rule, or null.</summary>
        public Rule FindConnect()
        {
            return Rules.Find(r => r.OnConnect);
        }

        /// <summary>The first rule for cmd whose values begin the body, spent once rules, rules
        /// after a command not yet answered and rules whose counters hold other numbers skipped, or
        /// null.</summary>
        public Rule Find(uint cmd, byte[] body, ICollection<Rule> spent, ICollection<uint> answered, IDictionary<string, long> counters)
        {
            return Rules.Find(r => !r.OnConnect && r.Cmd == cmd && !spent.Contains(r) && (r.After == 0 || answered.Contains(r.After)) && StartsWith(body, r.Prefix)
                && r.Whens.TrueForAll(w => (counters.TryGetValue(w.Key, out long n) ? n : 0) == w.Value));
        }

        private static bool StartsWith(byte[] body, byte[] prefix)
        {
            if (body.Length < prefix.Length)
            {
                return false;
            }
            for (int i = 0; i < prefix.Length; i++)
            {
                if (body[i] != prefix[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>A counter's name with each @N in it the request's byte N: lv@0 is lv3 for a
        /// request whose body starts with 3.</summary>
        public static string CounterName(string name, byte[] request)
        {
            return Regex.Replace(name, "@([0-9]+)", m => request[int.Parse(m.Groups[1].Value)].ToString());
        }

        /// <summary>"1_2" gives 1 * 256 + 2.</summary>
        public static uint ParseCommand(string text)
        {
            string[] parts = text.Split('_');
            if (parts.Length != 2)
            {
                throw new FormatException("command '" + text + "' is not module_sub");
            }
            return byte.Parse(parts[0]) * 256u + byte.Parse(parts[1]);
        }

        public static string CommandName(uint cmd)
        {
            return (cmd >> 8) + "_" + (cmd & 0xff);
        }

        /// <summary>The wire bytes of the type:value tokens from index start: numbers high byte
        /// first, bool one byte, str a 16-bit byte length then UTF-8. A number's value @N (given
        /// copies) is the request's number of that type at byte N, put in as the rule answers;
        /// @M_S:N that of the last request M_S answered on the connection; -K after either takes
        /// K off it. $NAME (given counts) is the connection's counter NAME, +K or -K after it adding
        /// or taking K.</summary>
        public static byte[] Encode(List<string> tokens, int start, List<int[]> copies = null, List<KeyValuePair<string, int[]>> counts = null)
        {
            MemoryStream ms = new MemoryStream();
            for (int i = start; i < tokens.Count; i++)
            {
                int colon = tokens[i].IndexOf(':');
                if (colon < 0)
                {
                    throw new FormatException("'" + tokens[i] + "' is not type:value");
                }
                string type = tokens[i].Substring(0, colon);
                string value = tokens[i].Substring(colon + 1);
                string[] source = copies != null && value.StartsWith("@") ? value.Substring(1).Split(':') : null;
                string[] less = source != null ? source[source.Length - 1].Split('-') : null;
                int from = source != null ? int.Parse(less[0]) : -1;
                uint of = source != null && source.Length > 1 ? ParseCommand(source[0]) : 0;
                int sign = counts != null && value.StartsWith("$") ? value.IndexOfAny(new[] { '+', '-' }) : -1;
                string counter = counts != null && value.StartsWith("$") ? value.Substring(1, (sign < 0 ? value.Length : sign) - 1) : null;
                int plus = sign > 0 ? int.Parse(value.Substring(sign), CultureInfo.InvariantCulture) : 0;
                value = from >= 0 || counter != null ? "0" : value;
                int at = (int) ms.Position;
                switch (type)
                {
                    case "u8": Write(ms, byte.Parse(value), 1); break;
                    case "i8": Write(ms, (ulong) sbyte.Parse(value, CultureInfo.InvariantCulture), 1); break;
                    case "u16": Write(ms, ushort.Parse(value), 2); break;
                    case "i16": Write(ms, (ulong) short.Parse(value, CultureInfo.InvariantCulture), 2); break;
                    case "u32": Write(ms, uint.Parse(value), 4); break;
                    case "i32": Write(ms, (ulong) int.Parse(value, CultureInfo.InvariantCulture), 4); break;
                    case "u64": Write(ms, ulong.Parse(value), 8); break;
                    case "i64": Write(ms, (ulong) long.Parse(value, CultureInfo.InvariantCulture), 8); break;
                    case "bool": Write(ms, value == "1" || value == "true" ? 1UL : 0UL, 1); break;
                    case "str":
                        byte[] bytes = Encoding.UTF8.GetBytes(value);
                        Write(ms, (ulong) bytes.Length, 2);
                        ms.Write(bytes, 0, bytes.Length);
                        break;
                    default: throw new FormatException("unknown type '" + type + "'");
                }
                if (from >= 0)
                {
                    copies.Add(new[] { at, from, (int) ms.Position - at, (int) of, less.Length > 1 ? int.Parse(less[1]) : 0 });
                }
                if (counter != null)
                {
                    counts.Add(new KeyValuePair<string, int[]>(counter, new[] { at, (int) ms.Position - at, plus }));
                }
            }
            return ms.ToArray();
        }

        private static void Write(MemoryStream ms, ulong value, int count)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                ms.WriteByte((byte) (value >> (i * 8)));
            }
        }

        /// <summary>Splits a line at whitespace; a double-quoted part (with \" and \\) stays in
        /// one token, without its quotes.</summary>
        private static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder token = null;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                {
                    if (token != null)
                    {
                        tokens.Add(token.ToString());
                        token = null;
                    }
                    continue;
                }
                if (token == null)
                {
                    token = new StringBuilder();
                }
                if (c != '"')
                {
                    token.Append(c);
                    continue;
                }
                for (i++; i < line.Length && line[i] != '"'; i++)
                {
                    if (line[i] == '\\' && i + 1 < line.Length)
                    {
                        i++;
                    }
                    token.Append(line[i]);
                }
                if (i >= line.Length)
                {
                    throw new FormatException("unclosed string");
                }
            }
            if (token != null)
            {
                tokens.Add(token.ToString());
            }
            return tokens;
        }
    }
}
