namespace EVTADOR.Windows.Forms
{
	#region VisualStyles structures

	/// <summary>
	/// BUTTON push button part.
	/// </summary>
	public enum BP_PARTS
	{
		BP_PUSHBUTTON = 1,
	}

	/// <summary>
	/// BUTTON check box and group box parts.
	/// </summary>
	public enum BUTTON_PARTS
	{
		BP_CHECKBOX = 3,
		BP_GROUPBOX = 4,
	}

	/// <summary>
	/// BUTTON radio button part and TAB body part.
	/// </summary>
	public enum THEMEPART
	{
		BP_RADIOBUTTON = 2,
		TABP_BODY      = 10,
	}

	/// <summary>
	/// Check box states.
	/// </summary>
	public enum CHECKBOX_STATES
	{
		CBS_UNCHECKEDNORMAL   = 1,
		CBS_UNCHECKEDHOT      = 2,
		CBS_UNCHECKEDPRESSED  = 3,
		CBS_UNCHECKEDDISABLED = 4,
		CBS_CHECKEDNORMAL     = 5,
		CBS_CHECKEDHOT        = 6,
		CBS_CHECKEDPRESSED    = 7,
		CBS_CHECKEDDISABLED   = 8,
		CBS_MIXEDNORMAL       = 9,
		CBS_MIXEDHOT          = 10,
		CBS_MIXEDPRESSED      = 11,
		CBS_MIXEDDISABLED     = 12,
	}

	/// <summary>
	/// Radio button states.
	/// </summary>
	public enum RADIOBUTTON_STATES
	{
		RBS_UNCHECKEDNORMAL   = 1,
		RBS_UNCHECKEDHOT      = 2,
		RBS_UNCHECKEDPRESSED  = 3,
		RBS_UNCHECKEDDISABLED = 4,
		RBS_CHECKEDNORMAL     = 5,
		RBS_CHECKEDHOT        = 6,
		RBS_CHECKEDPRESSED    = 7,
		RBS_CHECKEDDISABLED   = 8,
	}

	/// <summary>
	/// Group box states.
	/// </summary>
	public enum GROUPBOX_STATES
	{
		GBS_NORMAL   = 1,
		GBS_DISABLED = 2,
	}

	/// <summary>
	/// Theme properties.
	/// </summary>
	public enum THEME_PROPERTIES
	{
		TMT_TEXTCOLOR = 3803,
	}

	#endregion
}
