/*
 * Ticks children in order until one does not fail, copies that child's status and leaves later
 * children unticked; if every child fails, or there are none, it reports FAILURE.
 */
namespace Common.BehaviourTrees {
    public class SelectorNode : CompositeNode
    {

        public SelectorNode(params Node[] nodes) : base(nodes)
        {

        }

        public override void Update()
        {
            for(int i = 0; i < this.children.Count; i++)
            {
                Node node = this.children[i];
                node.Update();

                if (node.status != Status.FAILURE)
                {
                    this.status = node.status;
                    return;
                }
            }

            this.status = Status.FAILURE;
        }

    }

}
