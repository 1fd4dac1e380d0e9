namespace Common.Waterfall
{
    public class AdWaterfallStepInfo
    {
        public string stepId;
        public AdWaterfallType type;
        public int order;
        public IAdWaterfallStep instance;
    }
}
