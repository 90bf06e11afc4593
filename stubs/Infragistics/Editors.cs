// Stand-in for Infragistics.Win.UltraWinEditors.UltraNumericEditor and Infragistics.Win.UltraWinMaskedEdit (not served): a NumericUpDown with the editor's value, spin-button and validation-error events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Media;
using System.Windows.Forms;

using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode
    {
        Raw,
        IncludeLiterals,
    }

    public enum MaskedEditTabNavigation
    {
        NextSection,
        NextControl,
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType
    {
        Integer,
        Double,
    }

    public enum SpinButtonItem
    {
        NextItem,
        PreviousItem,
    }

    /// <summary>
    /// A spin (up/down) button on an editor; with one, the arrows raise EditorSpinButtonClick instead of stepping.
    /// </summary>
    public class SpinEditorButton
    {
    }

    public class SpinButtonClickEventArgs : EventArgs
    {
        public SpinButtonClickEventArgs(SpinButtonItem buttonType)
        {
            this.ButtonType = buttonType;
        }

        public SpinButtonItem ButtonType { get; private set; }
    }

    public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(object lastValidValue)
        {
            this.LastValidValue = lastValidValue;
            this.Beep = true;
            this.RetainFocus = true;
        }

        public object LastValidValue { get; private set; }

        public bool Beep { get; set; }

        public bool RetainFocus { get; set; }
    }

    public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);

    /// <summary>
    /// A numeric editor. Value is a boxed int in Integer mode and a boxed double otherwise, kept within MinValue..MaxValue.
    /// </summary>
    public class UltraNumericEditor : NumericUpDown
    {
        private string maskInput;
        private bool retainFocus;

        public UltraNumericEditor()
        {
            this.ButtonsRight = new List<SpinEditorButton>();
            // The text box and arrows cover the editor; mouse entry over them counts as entry over the editor.
            foreach (Control child in this.Controls)
                child.MouseEnter += delegate { this.OnMouseEnter(EventArgs.Empty); };
        }

        public event SpinButtonClickEventHandler EditorSpinButtonClick;

        public event ValidationErrorEventHandler ValidationError;

        public bool AlwaysInEditMode { get; set; }

        public List<SpinEditorButton> ButtonsRight { get; private set; }

        public string FormatString { get; set; }

        public char PromptChar { get; set; }

        public MaskMode MaskClipMode { get; set; }

        public MaskMode MaskDisplayMode { get; set; }

        public MaskedEditTabNavigation TabNavigation { get; set; }

        public NumericType NumericType { get; set; }

        /// <summary>
        /// The input mask, one 'n' a digit; the digits after the '.' give the decimal places.
        /// </summary>
        public string MaskInput
        {
            get { return this.maskInput; }
            set
            {
                this.maskInput = value;
                int dot = value == null ? -1 : value.IndexOf('.');
                this.DecimalPlaces = dot < 0 ? 0 : value.Length - dot - 1;
            }
        }

        public object MaxValue
        {
            get { return this.Box(this.Maximum); }
            set { this.Maximum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
        }

        public object MinValue
        {
            get { return this.Box(this.Minimum); }
            set { this.Minimum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
        }

        public new object Value
        {
            get { return this.Box(base.Value); }
            set { base.Value = Math.Min(this.Maximum, Math.Max(this.Minimum, Convert.ToDecimal(value, CultureInfo.InvariantCulture))); }
        }

        public void SelectAll()
        {
            this.Select(0, this.Text.Length);
        }

        public override void UpButton()
        {
            if (this.ButtonsRight.Count > 0)
                this.OnEditorSpinButtonClick(SpinButtonItem.PreviousItem);
            else
                base.UpButton();
        }

        public override void DownButton()
        {
            if (this.ButtonsRight.Count > 0)
                this.OnEditorSpinButtonClick(SpinButtonItem.NextItem);
            else
                base.DownButton();
        }

        /// <summary>
        /// Typed text that is no number or out of range raises ValidationError and shows the last valid value again.
        /// </summary>
        protected override void ValidateEditText()
        {
            decimal typed;
            if (this.UserEdit &&
                !(decimal.TryParse(this.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed) && typed >= this.Minimum && typed <= this.Maximum))
            {
                this.UserEdit = false;
                ValidationErrorEventArgs e = new ValidationErrorEventArgs(this.Value);
                if (this.ValidationError != null)
                    this.ValidationError(this, e);
                if (e.Beep)
                    SystemSounds.Beep.Play();
                this.retainFocus = e.RetainFocus;
                this.UpdateEditText();
                return;
            }
            base.ValidateEditText();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (this.UserEdit)
                this.ValidateEditText();
            if (this.retainFocus)
                e.Cancel = true;
            this.retainFocus = false;
            base.OnValidating(e);
        }

        private void OnEditorSpinButtonClick(SpinButtonItem buttonType)
        {
            if (this.EditorSpinButtonClick != null)
                this.EditorSpinButtonClick(this, new SpinButtonClickEventArgs(buttonType));
        }

        private object Box(decimal value)
        {
            if (this.NumericType == NumericType.Integer)
                return decimal.ToInt32(Math.Round(value, MidpointRounding.AwayFromZero));
            return (double)value;
        }
    }
}
