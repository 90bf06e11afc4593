// Stand-in for the WizardWorks enumerations: every spelling the calibration wizards use, the aliases sharing the start/middle/finish values.
namespace WizardWorks
{
    /// <summary>Which button set a page shows (start, middle or finish page).</summary>
    public enum enumConfigurationType
    {
        Start = 0,
        ctStart = 0,
        HideLeftButton = 0,
        Middle = 1,
        ctRegular = 1,
        Standard = 1,
        Finish = 2,
        ctFinish = 2,
        HideRightButton = 2
    }

    /// <summary>The kind of a wizard page.</summary>
    public enum enumPageType
    {
        Start = 0,
        ptStart = 0,
        Middle = 1,
        ptStandard = 1,
        Standard = 1,
        Interior = 1,
        Common = 1,
        Finish = 2,
        ptFinish = 2,
        NoUserInteractNoCancel = 3
    }

    /// <summary>How the buttons of the button bar are spaced.</summary>
    public enum enumSpacingStyle
    {
        Standard = 0,
        Default = 0,
        ssTogether = 0,
        AlignRight = 1
    }
}
