using System;

namespace EVTADOR.VIRTUi {

	/// <summary>
	/// Defines the mechanism required to pull configuration information from an iQube
	/// </summary>
	public interface IConfigurationGetter {
		/// <summary>
		/// Raised to report progress while GetFromiQube pulls settings.
		/// </summary>
		event EventHandler<UploadProgressEventArgs> UploadProgress;

		void GetFromiQube();
	}

}
