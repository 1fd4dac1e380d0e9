using UnityEngine;

using Common.Model;

namespace Common.Managers {
	public abstract class ModelModule {
	    protected Settings settings { get; private set; }
	    protected ModelModuleContext context { get; private set; }
	    /// <summary>
	    /// Alias of context; both are set only through AssignIAPContext.
	    /// </summary>
	    protected ModelModuleContext contextIAP { get { return context; } }

		public abstract void FillModelDescription (Common.Model.ModelDescription descriptions);
		public abstract void OnModelDownloaded ();

		/// <summary>
		/// settings is null until this runs, so it must precede any lookup.
		/// </summary>
		public void AssignSettings (Settings settings) {
			this.settings = settings;
		}

	    public void AssignIAPContext(ModelModuleContext contextIAP)
	    {
	        this.context = contextIAP;
	    }
	}

	public class ModelModuleContext
	{
	    public bool isAdsFree;
	}
}
