/*
 * Ticks one child per Update, moving to the next after that child reports anything but RUNNING and
 * wrapping to the first after the last; its own status stays RUNNING.
 */
using System;
using System.Linq;

namespace Common.BehaviourTrees {
    public class LoopNode : CompositeNode
    {
        int currentNodeIndex;

        public LoopNode(params Node[] nodes) : base(nodes)
        {
            status = Status.RUNNING;
        }

        public override void Update()
        {
            if (currentNodeIndex == this.children.Count)
                currentNodeIndex = 0;

            Node node = this.children[currentNodeIndex];
            node.Update();

            if (node.status != Status.RUNNING)
                currentNodeIndex++;
        }

    }

}
