/*
 * Base behaviour-tree node: subclasses set status in Update, and a new node reports SUCCESS.
 */
namespace Common.BehaviourTrees {
    public abstract class Node
    {
        public Status status { get; protected set; }

        public Node()
        {
            this.status = Status.SUCCESS;
        }

        public abstract void Update();
    }

}
