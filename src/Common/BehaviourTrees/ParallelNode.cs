/*
 * Ticks every child each Update in list order and reports RUNNING only while all children run;
 * otherwise it reports SUCCESS, even if a child failed. With no children it reports RUNNING.
 */
namespace Common.BehaviourTrees {
    public class ParallelNode : CompositeNode
    {

        public ParallelNode(params Node[] nodes) : base(nodes)
        {

        }

        public override void Update()
        {
            bool isNodeRunning = true;

            for(int i = 0; i < this.children.Count; i++)
            {
                Node node = this.children[i];
                node.Update();

                if (node.status != Status.RUNNING)
                    isNodeRunning = false;
            }

            this.status = isNodeRunning ? Status.RUNNING : Status.SUCCESS;
        }

    }

}
