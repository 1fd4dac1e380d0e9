/*
 * Three possible outcomes of a behaviour-tree step: success, failure, running.
 */
namespace Common.BehaviourTrees
{
    public enum Status
    {
        SUCCESS,
        FAILURE,
        RUNNING
    }
}
