namespace EVTADOR.Windows.Forms.AppUpdater
{
    /// <summary>
    /// Change Detection Modes.
    /// </summary>
    public enum ChangeDetectionModes
    {
        /// <summary>
        /// Detects changes by directly checking the fileds in the specified server folder.
        /// </summary>
        DirectFileCheck = 1,
        /// <summary>
        /// Detects changes by checking the manifest file (and manifest.mt file if encryption is enabled) in the specified server folder.
        /// </summary>
        ServerManifestCheck = 2,
    }
}
