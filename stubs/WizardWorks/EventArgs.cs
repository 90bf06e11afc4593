// Stand-in for the WizardWorks event arguments and the small value types of its designer properties.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WizardWorks
{
    /// <summary>Arguments of ValidatePage and PageExit; CancelAction stops the navigation.</summary>
    public class WizardPageEventArgs : EventArgs
    {
        public bool CancelAction { get; set; }
    }

    /// <summary>Arguments of the Next, Back, Finish and Cancel button events; CancelAction stops the control's own step.</summary>
    public class WizardButtonClickEventArgs : EventArgs
    {
        public bool CancelAction { get; set; }
    }

    /// <summary>What Cancel asks before it cancels the wizard.</summary>
    public class WizardCancelProperties
    {
        public string ConfirmationMessage { get; set; }
        public bool ConfirmOnCancel { get; set; }
        public bool ConfirmOnFormClose { get; set; }
        public string ConfirmWindowTitle { get; set; }
    }

    /// <summary>AccessibleRole as the designer writes it: either the enum or its number as a string.</summary>
    public struct WizardAccessibleRole
    {
        public AccessibleRole Value;

        public static implicit operator WizardAccessibleRole(AccessibleRole role)
        {
            return new WizardAccessibleRole { Value = role };
        }

        public static implicit operator WizardAccessibleRole(string role)
        {
            return new WizardAccessibleRole { Value = (AccessibleRole)int.Parse(role) };
        }
    }

    /// <summary>
    /// The button bar of one page: b1-b4 say whether Back, Next, Finish and Cancel are shown,
    /// b5-b8 whether they are enabled; the last flag shows Help.
    /// </summary>
    public class ButtonConfiguration
    {
        public ButtonConfiguration(WizardWorksPage page, enumConfigurationType configurationType,
            bool backVisible, bool nextVisible, bool finishVisible, bool cancelVisible,
            bool backEnabled, bool nextEnabled, bool finishEnabled, bool cancelEnabled,
            Size buttonSize, enumSpacingStyle spacingStyle, int spacing,
            string backText, string nextText, string finishText, string cancelText, string helpText, bool helpVisible)
        {
            Page = page;
            ConfigurationType = configurationType;
            Visible = new bool[] { backVisible, nextVisible, finishVisible, cancelVisible, helpVisible };
            Enabled = new bool[] { backEnabled, nextEnabled, finishEnabled, cancelEnabled, helpVisible };
            Texts = new string[] { backText, nextText, finishText, cancelText, helpText };
            ButtonSize = buttonSize;
            SpacingStyle = spacingStyle;
            Spacing = spacing;
        }

        public WizardWorksPage Page { get; private set; }
        public enumConfigurationType ConfigurationType { get; private set; }
        /// <summary>Back, Next, Finish, Cancel, Help.</summary>
        public bool[] Visible { get; private set; }
        /// <summary>Back, Next, Finish, Cancel, Help.</summary>
        public bool[] Enabled { get; private set; }
        /// <summary>Back, Next, Finish, Cancel, Help.</summary>
        public string[] Texts { get; private set; }
        public Size ButtonSize { get; private set; }
        public enumSpacingStyle SpacingStyle { get; private set; }
        public int Spacing { get; private set; }
    }
}
