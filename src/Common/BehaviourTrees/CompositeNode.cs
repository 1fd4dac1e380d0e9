/*
 * Base for nodes holding an ordered child list; the constructor and Add both append in argument
 * order, keeping duplicates and nulls as given.
 */
using System.Collections.Generic;

namespace Common.BehaviourTrees {
    public abstract class CompositeNode : Node
    {
        protected List<Node> children = new List<Node>();

        public CompositeNode(params Node[] nodes)
        {
            foreach(Node node in nodes)
            {
                children.Add(node);
            }
        }

        public void Add(params Node[] nodes)
        {
            foreach (Node node in nodes)
            {
                children.Add(node);
            }
        }

    }

}
