namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Marshals SplashForm.HideSplashScreen onto the splash screen's thread.
	/// </summary>
	public delegate void HideSplashInvoker();
}
