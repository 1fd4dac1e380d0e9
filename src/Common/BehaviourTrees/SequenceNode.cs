/*
 * Ticks children in order until one does not succeed, copies that child's status and leaves later
 * children unticked; it reports SUCCESS when all succeed or the list is empty.
 */
namespace Common.BehaviourTrees {
    public class SequenceNode : CompositeNode
    {

        public SequenceNode(params Node[] nodes) : base(nodes)
        {

        }

        public override void Update()
        {
            for(int i = 0; i < this.children.Count; i++)
            {
                Node node = this.children[i];
                node.Update();

                if (node.status != Status.SUCCESS)
                {
                    this.status = node.status;
                    return;
                }
            }

            this.status = Status.SUCCESS;
        }

    }

}
