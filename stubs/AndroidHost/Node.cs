// One line of the host's text screen: what is shown, and what tap / type / pick do to it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AndroidHost
{
    public class Node
    {
        public Node(string kind, string name = null, string text = null, string state = null)
        {
            Kind = kind;
            Name = name;
            Text = text;
            State = state;
        }

        public string Kind { get; }

        public string Name { get; }

        public string Text { get; set; }

        public string State { get; set; }

        /// <summary>Pieces of the text a touch can point at (a label's spans).</summary>
        public string[] Parts { get; set; }

        public Action Tap { get; set; }

        public Action<string> Type { get; set; }

        public Action<int> Pick { get; set; }

        /// <summary>Scrolls down to the end (true) or pulls down at the top (false).</summary>
        public Action<bool> Scroll { get; set; }

        public List<Node> Children { get; } = new List<Node>();

        /// <summary>Writes "Kind #name [state] "text"", then the children one level deeper.</summary>
        public void Write(StringBuilder screen, int depth)
        {
            screen.Append(' ', depth * 2).Append(Kind);
            if (Name != null)
            {
                screen.Append(" #").Append(Name);
            }
            if (State != null)
            {
                screen.Append(" [").Append(State).Append(']');
            }
            if (!string.IsNullOrEmpty(Text))
            {
                screen.Append(" \"").Append(Text.Replace("\n", "\\n")).Append('"');
            }
            screen.Append('\n');
            Children.ForEach(c => c.Write(screen, depth + 1));
        }

        /// <summary>This node and those below it, depth first.</summary>
        public IEnumerable<Node> All() => Children.SelectMany(c => c.All()).Prepend(this);
    }
}
