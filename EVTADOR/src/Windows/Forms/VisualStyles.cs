namespace EVTADOR.Windows.Forms
{
	#region VisualStyles structures

	/// <summary>
	/// BUTTON parts.
	/// </summary>
	public enum PUSHBUTTON_STATES
	{
		/// <summary>
		/// Part and state numbers are handed to the Windows theme API as plain integers. Each value
		/// must match the visual styles numbering exactly, not just keep its place in the list.
		/// </summary>
		PBS_NORMAL    = 1,
		PBS_HOT       = 2,
		PBS_PRESSED   = 3,
		PBS_DISABLED  = 4,
		PBS_DEFAULTED = 5,
    }

	/// <summary>
	/// PAGE parts.
	/// </summary>
	public enum PAGE_PARTS
	{
		PGRP_UP       = 1,
		PGRP_DOWN     = 2,
		PGRP_UPHORZ   = 3,
		PGRP_DOWNHORZ = 4,
    }

	/// <summary>
	/// SCROLLBAR parts.
	/// </summary>
	public enum SCROLLBAR_STATES
	{
		SCRBS_NORMAL   = 1,
		SCRBS_HOT      = 2, 
		SCRBS_PRESSED  = 3,
		SCRBS_DISABLED = 4,
    }

	/// <summary>
	/// SPIN parts.
	/// </summary>
	public enum SPIN_PARTS
	{
		SPNP_UP       = 1,
		SPNP_DOWN     = 2,
		SPNP_UPHORZ   = 3,
		SPNP_DOWNHORZ = 4,
    }

	/// <summary>
	/// STANDARD parts.
	/// </summary>
	public enum STANDARD_STATES
	{
		TTSS_NORMAL = 1,
		TTSS_LINK   = 2,
    }

	/// <summary>
	/// STATUS parts.
	/// </summary>
	public enum STATUS_PARTS
	{
		SP_PANE        = 1,
		SP_GRIPPERPANE = 2,
		SP_GRIPPER     = 3,
    }

	/// <summary>
	/// SYSBUTTON parts.
	/// </summary>
	public enum SYSBUTTON_STATES
	{
		SBS_NORMAL   = 1,
		SBS_HOT      = 2,
		SBS_PUSHED   = 3,
		SBS_DISABLED = 4,
    }

	/// <summary>
	/// PROGRESS parts.
	/// </summary>
	public enum PROGRESS_PARTS
	{
		PP_BAR       = 1,
		PP_BARVERT   = 2,
		PP_CHUNK     = 3,
		PP_CHUNKVERT = 4,
    }

	/// <summary>
	/// LISTVIEW parts.
	/// </summary>
	public enum LISTVIEW_PARTS
	{
		/// <summary>
		/// LVP_EMPTYTEXT at 5 is the last list view part listed here. A new value must take the
		/// next free number rather than reuse one.
		/// </summary>
		LVP_LISTITEM       = 1,
		LVP_LISTGROUP      = 2,
		LVP_LISTDETAIL     = 3,
		LVP_LISTSORTEDDETAIL = 4,
		LVP_EMPTYTEXT      = 5,
    }

	/// <summary>
	/// LISTITEM states.
	/// </summary>
	public enum LISTITEM_STATES
	{
		LIS_NORMAL          = 1,
		LIS_HOT             = 2,
		LIS_SELECTED        = 3,
		LIS_DISABLED        = 4,
		LIS_SELECTEDNOTFOCUS = 5,
    }

	/// <summary>
	/// TABITEM parts.
	/// </summary>
	public enum TABITEM_STATES
	{
		TIS_NORMAL   = 1,
		TIS_HOT      = 2,
		TIS_SELECTED = 3,
		TIS_DISABLED = 4,
		TIS_FOCUSED  = 5,
    }

	/// <summary>
	/// TABITEMLEFTEDGE parts.
	/// </summary>
	public enum TABITEMLEFTEDGE_STATES
	{
		TILES_NORMAL   = 1,
		TILES_HOT      = 2,
		TILES_SELECTED = 3,
		TILES_DISABLED = 4,
		TILES_FOCUSED  = 5,
    }

	/// <summary>
	/// TABITEMRIGHTEDGE parts.
	/// </summary>
	public enum TABITEMRIGHTEDGE_STATES
	{
		TIRES_NORMAL   = 1,
		TIRES_HOT      = 2,
		TIRES_SELECTED = 3,
		TIRES_DISABLED = 4,
		TIRES_FOCUSED  = 5,
    }

	/// <summary>
	/// TABITEMBOTHEDGES parts.
	/// </summary>
	public enum TABITEMBOTHEDGES_STATES
	{
		TIBES_NORMAL   = 1,
		TIBES_HOT      = 2,
		TIBES_SELECTED = 3,
		TIBES_DISABLED = 4,
		TIBES_FOCUSED  = 5,
    }

	/// <summary>
	/// TOPTABITEM parts.
	/// </summary>
	public enum TOPTABITEM_STATES
	{
		TTIS_NORMAL   = 1,
		TTIS_HOT      = 2,
		TTIS_SELECTED = 3,
		TTIS_DISABLED = 4,
		TTIS_FOCUSED  = 5,
    }

	/// <summary>
	/// TOPTABITEMLEFTEDGE parts.
	/// </summary>
	public enum TOBTABITEMLEFTEDGE_STATES
    {
		/// <summary>
		/// The type name is spelled TOBTAB while the summary says TOPTAB. Code refers to it by this
		/// exact spelling.
		/// </summary>
		TTILES_NORMAL   = 1,
		TTILES_HOT      = 2,
		TTILES_SELECTED = 3,
		TTILES_DISABLED = 4,
		TTILES_FOCUSED  = 5,
    }

	/// <summary>
	/// TOPTABITEMRIGHTEDGE parts.
	/// </summary>
	public enum TOBTABITEMRIGHTEDGE_STATES
    {
		TTIRES_NORMAL   = 1,
		TTIRES_HOT      = 2,
		TTIRES_SELECTED = 3,
		TTIRES_DISABLED = 4,
		TTIRES_FOCUSED  = 5,
    }

	/// <summary>
	/// TOPTABITEMBOTHEDGES parts.
	/// </summary>
	public enum TOBTABITEMBOTHEDGES_STATES
    {
		TTIBES_NORMAL   = 1,
		TTIBES_HOT      = 2,
		TTIBES_SELECTED = 3,
		TTIBES_DISABLED = 4,
		TTIBES_FOCUSED  = 5,
    }

	/// <summary>
	/// TOOLBAR parts.
	/// </summary>
	public enum TOOLBAR_PARTS
	{
		/// <summary>
		/// Toolbar parts and toolbar states are separate number spaces that both start at 1. A part
		/// value must never be passed where a state is expected.
		/// </summary>
		TP_BUTTON              = 1,
		TP_DROPDOWNBUTTON      = 2,
		TP_SPLITBUTTON         = 3,
		TP_SPLITBUTTONDROPDOWN = 4,
		TP_SEPARATOR           = 5,
		TP_SEPARATORVERT       = 6,
    }

	/// <summary>
	/// TOOLBAR states.
	/// </summary>
	public enum TOOLBAR_STATES
	{
		TS_NORMAL      = 1,
		TS_HOT         = 2,
		TS_PRESSED     = 3,
		TS_DISABLED    = 4,
		TS_CHECKED     = 5,
		TS_HOTCHECKED  = 6,
	}
    /// <summary>
    /// TOOLTIP parts.
    /// </summary>
    public enum TOOLTIP_PARTS
    {
        TTP_STANDARD      = 1,
        TTP_STANDARDTITLE = 2,
        TTP_BALLOON       = 3,
        TTP_BALLOONTITLE  = 4,
        TTP_CLOSE         = 5,
    }

	/// <summary>
	/// TRACKBAR parts.
	/// </summary>
	public enum TRACKBAR_STATES
	{
		/// <summary>
		/// Only a normal state exists for this part, so 1 is the only valid value.
		/// </summary>
		TKS_NORMAL = 1,
	}

	/// <summary>
	/// TRACK parts.
	/// </summary>
	public enum TRACK_STATES
	{
		TRS_NORMAL = 1,
    }

	/// <summary>
	/// TRACKVERT parts.
	/// </summary>
	public enum TRACKVERT_STATES
	{
		/// <summary>
		/// Shares the member name TRS_NORMAL with TRACK_STATES. Separate enum types keep the two
		/// from clashing, so each must be qualified by its type.
		/// </summary>
		TRS_NORMAL = 1,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMB_STATES
	{
		/// <summary>
		/// The thumb states put FOCUSED at 4 and DISABLED at 5. The tab item states instead put
		/// DISABLED at 4 and FOCUSED at 5, so the two cannot be cast one to the other.
		/// </summary>
		TUS_NORMAL    = 1,
		TUS_HOT       = 2,
		TUS_PRESSED   = 3,
		TUS_FOCUSED   = 4,
		TUS_DISABLED  = 5,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMBBOTTOM_STATES
	{
		TUBS_NORMAL   = 1,
		TUBS_HOT      = 2,
		TUBS_PRESSED  = 3,
		TUBS_FOCUSED  = 4,
		TUBS_DISABLED = 5,
	}

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMBTOP_STATES
	{
		TUTS_NORMAL   = 1,
		TUTS_HOT      = 2,
		TUTS_PRESSED  = 3,
		TUTS_FOCUSED  = 4,
		TUTS_DISABLED = 5,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMBVERT_STATES
	{
		TUVS_NORMAL   = 1,
		TUVS_HOT      = 2,
		TUVS_PRESSED  = 3,
		TUVS_FOCUSED  = 4,
		TUVS_DISABLED = 5,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMBLEFT_STATES
	{
		TUVLS_NORMAL   = 1,
		TUVLS_HOT      = 2,
		TUVLS_PRESSED  = 3,
		TUVLS_FOCUSED  = 4,
		TUVLS_DISABLED = 5,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum THUMBRIGHT_STATES
	{
		TUVRS_NORMAL   = 1,
		TUVRS_HOT      = 2,
		TUVRS_PRESSED  = 3,
		TUVRS_FOCUSED  = 4,
		TUVRS_DISABLED = 5,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum TICS_STATES
	{
		TSS_NORMAL = 1,
    }

	/// <summary>
	/// SLIDER parts.
	/// </summary>
	public enum TICSVERT_STATES
	{
		TSVS_NORMAL = 1,
    }

	/// <summary>
	/// VERTSCROLL parts.
	/// </summary>
	public enum VERTSCROLL_STATES
	{
		VSS_NORMAL   = 1,
		VSS_HOT      = 2,
		VSS_PUSHED   = 3,
		VSS_DISABLED = 4,
    }

	/// <summary>
	/// VERTTHUMB parts.
	/// </summary>
	public enum VERTTHUMB_STATES
	{
		VTS_NORMAL   = 1,
		VTS_HOT      = 2,
		VTS_PUSHED   = 3,
		VTS_DISABLED = 4,
    }

	/// <summary>
	/// WINDOW parts.
	/// </summary>
	public enum MINBUTTON_STATES
	{
		MINBS_NORMAL   = 1,
		MINBS_HOT      = 2,
		MINBS_PUSHED   = 3,
		MINBS_DISABLED = 4,
    }

	/// <summary>
	/// Caption states run active, inactive, disabled. There is no hot or pushed state, so they
	/// cannot be mapped one for one onto the button states above.
	/// </summary>
	public enum MINCAPTION_STATES
	{
		MNCS_ACTIVE   = 1,
		MNCS_INACTIVE = 2,
		MNCS_DISABLED = 3,
    }

	/// <summary>
	/// WINDOW parts.
	/// </summary>
	public enum MAXBUTTON_STATES
	{
		MAXBS_NORMAL   = 1,
		MAXBS_HOT      = 2,
		MAXBS_PUSHED   = 3,
		MAXBS_DISABLED = 4,
    }

	/// <summary>
	/// Same three-state numbering as MINCAPTION_STATES. Keep the two in step when either changes.
	/// </summary>
	public enum MAXCAPTION_STATES
	{
		MXCS_ACTIVE   = 1,
		MXCS_INACTIVE = 2,
		MXCS_DISABLED = 3,
    }

	/// <summary>
	/// WINDOW parts.
	/// </summary>
	public enum RESTOREBUTTON_STATES
	{
		RBS_NORMAL   = 1,
		RBS_HOT      = 2,
		RBS_PUSHED   = 3,
		RBS_DISABLED = 4,
    }

	/// <summary>
	/// WINDOW parts.
	/// </summary>
	public enum SIZEBOX_STATES
	{
		SZB_RIGHTALIGN = 1,
		SZB_LEFTALIGN  = 2,
    }

	/// <summary>
	/// TASKBAND parts.
	/// </summary>
	public enum TASKBAND_PARTS
	{
		TDP_GROUPCOUNT              = 1,
		TDP_FLASHBUTTON             = 2,
		TDP_FLASHBUTTONGROUPMENU    = 3,
    }

	/// <summary>
	/// TRAYNOTIFY parts.
	/// </summary>
	public enum TRAYNOTIFY_PARTS
    {
		TNP_BACKGROUND          = 1,
		TNP_ANIMBACKGROUND      = 2,
    }

	/// <summary>
	/// TREEVIEW parts.
	/// </summary>
	public enum TREEVIEW_PARTS
    {
		TVP_TREEITEM            = 1,
		TVP_GLYPH               = 2,
		TVP_BRANCH              = 3,
    }

	/// <summary>
	/// TREEITEM states.
	/// </summary>
	public enum TREEITEM_STATES
    {
		TREIS_NORMAL            = 1,
		TREIS_HOT               = 2,
		TREIS_SELECTED          = 3,
		TREIS_DISABLED          = 4,
		TREIS_SELECTEDNOTFOCUS  = 5,
    }

	/// <summary>
	/// MENU parts.
	/// </summary>
	public enum MENU_PARTS
	{
		MP_MENUITEM         = 1,
		MP_MENUDROPDOWN     = 2,
		MP_MENUBARITEM      = 3,
		MP_MENUBARDROPDOWN  = 4,
		MP_CHEVRON          = 5,
		MP_SEPARATOR		= 6,
    }

	/// <summary>
	/// MENU states.
	/// </summary>
	public enum MENU_STATES
	{
		MS_NORMAL   = 1,
		MS_SELECTED = 2,
		MS_DEMOTED  = 3,
    }

	/// <summary>
	/// MENUBAND parts.
	/// </summary>
	public enum MENUBAND_PARTS
	{
		MDP_NEWAPPBUTTON = 1,
		MDP_SEPERATOR    = 2,
    }

	/// <summary>
	/// MENUBAND states.
	/// </summary>
	public enum MENUBAND_STATES
	{
		MDS_NORMAL        = 1,
		MDS_HOT           = 2,
		MDS_PRESSED       = 3,
		MDS_DISABLED      = 4,
		MDS_CHECKED       = 5,
		MDS_HOTCHECKED    = 6,
    }

	/// <summary>
	/// SPECIALGROUPCOLLAPSE parts.
	/// </summary>
	public enum SPECIALGROUPCOLLAPSE_STATES
	{
		EBSGC_NORMAL   = 1,
		EBSGC_HOT      = 2, 
		EBSGC_PRESSED  = 3,
    }

	/// <summary>
	/// SPECIALGROUPEXPAND parts.
	/// </summary>
	public enum SPECIALGROUPEXPAND_STATES
	{
		EBSGE_NORMAL   = 1,
		EBSGE_HOT      = 2, 
		EBSGE_PRESSED  = 3,
    }

	/// <summary>
	/// NORMALGROUPCOLLAPSE parts.
	/// </summary>
	public enum NORMALGROUPCOLLAPSE_STATES
	{
		/// <summary>
		/// The member spellings here differ from the enum's prefix. Callers bind to the names
		/// exactly as written, so renaming breaks compiled references.
		/// </summary>
		EBNGC_NORMAL   = 1,
		EBGNC_HOT      = 2, 
		EBGNC_PRESSED  = 3,
    }

	/// <summary>
	/// NORMALGROUPEXPAND parts.
	/// </summary>
	public enum NORMALGROUPEXPAND_STATES
	{
		EBNGE_NORMAL   = 1,
		EBNGE_HOT      = 2, 
		EBNGE_PRESSED  = 3,
    }

	/// <summary>
	/// MOREPROGRAMSARROW parts.
	/// </summary>
	public enum MOREPROGRAMSARROW_STATES
	{
		SPS_NORMAL   = 1,
		SPS_HOT      = 2, 
		SPS_PRESSED  = 3,
    }

	/// <summary>
	/// LOGOFFBUTTONS parts.
	/// </summary>
	public enum LOGOFFBUTTONS_STATES
	{
		SPLS_NORMAL   = 1,
		SPLS_HOT      = 2, 
		SPLS_PRESSED  = 3,
    }

	/// <summary>
	/// IEBARMENU parts.
	/// </summary>
	public enum IEBARMENU_STATES
	{
		EBM_NORMAL    = 1,
		EBM_HOT       = 2, 
		EBM_PRESSED   = 3,
    }

	/// <summary>
	/// UP parts.
	/// </summary>
	public enum UP_STATES
	{
		UPS_NORMAL   = 1,
		UPS_HOT      = 2, 
		UPS_PRESSED  = 3,
		UPS_DISABLED = 4,
    }

	/// <summary>
	/// UPHORZ parts.
	/// </summary>
	public enum UPHORZ_STATES
	{
		UPHZS_NORMAL   = 1,
		UPHZS_HOT      = 2, 
		UPHZS_PRESSED  = 3,
		UPHZS_DISABLED = 4,
    }

	/// <summary>
	/// REBAR parts.
	/// </summary>
	public enum REBAR_PARTS : int
	{
		/// <summary>
		/// The explicit int base matches the default and changes nothing about the stored values.
		/// </summary>
		RP_GRIPPER        = 1,
		RP_GRIPPERVERT    = 2,
		RP_BAND           = 3,
		RP_CHEVRON        = 4,
		RP_CHEVRONVERT    = 5,
    }
    /// <summary>
    /// BackGround Sizing types.
    /// </summary>
    public enum SIZINGTYPE
    {
        /// <summary>
        /// Sizing, alignment, layout and shadow types start at 0, unlike parts and states, which
        /// start at 1. Zero here is a valid first choice, not an "unset" marker.
        /// </summary>
        ST_TRUESIZE = 0,
        ST_STRETCH  = 1,
        ST_TILE     = 2,
    }

    /// <summary>
    /// Way of aligning the image vertically.
    /// </summary>
    public enum VALIGN
    {
        VA_TOP    = 0,
        VA_CENTER = 1,
        VA_BOTTOM = 2,
    }

    /// <summary>
    /// Determines the layout of the entire image in case of multifile icons.
    /// </summary>
    public enum IMAGELAYOUT
    {
        IL_VERTICAL   = 0,
        IL_HORIZONTAL = 1,
    }

    /// <summary>
    /// Text Shadow Types.
    /// </summary>
    public enum TEXTSHADOWTYPE
    {
        TST_NONE       = 0,
        TST_SINGLE     = 1,
        TST_CONTINUOUS = 2,
    }
    /// <summary>
    /// True size scaling.
    /// </summary>
    public enum TRUESIZESCALINGTYPE
    {
        TSST_NONE = 0,
        TSST_SIZE = 1,
        TSST_DPI  = 2,
    }
    /// <summary>
    /// Standard sizes.
    /// </summary>
	public enum THEMESIZE
	{
		/// <summary>
		/// No explicit values, so these count up from zero: TS_MIN is 0, TS_TRUE 1 and TS_DRAW 2.
		/// Inserting a member above another renumbers everything after it and changes what the
		/// theme size request means.
		/// </summary>
		TS_MIN,
		TS_TRUE,
		TS_DRAW,
    }
    /// <summary>
    /// Image select type.
    /// </summary>
	public enum IMAGESELECTTYPE
	{
		/// <summary>
		/// Implicit numbering from zero as well: IST_NONE 0, IST_SIZE 1, IST_DPI 2. Add new members
		/// only at the end.
		/// </summary>
		IST_NONE,
		IST_SIZE,
		IST_DPI,
    }

	/// <summary>
	/// RECT structure reference to
	/// Win32 - RECT.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	internal struct RECT
	{
		/// <summary>
		/// Explicit offsets fix the layout at four 32-bit integers, 16 bytes, in the order left,
		/// top, right, bottom of the Win32 RECT. Reordering or resizing a field would shift every
		/// value the native side reads.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffset(0)]  public int left;
		[System.Runtime.InteropServices.FieldOffset(4)]  public int top;
		[System.Runtime.InteropServices.FieldOffset(8)]  public int right;
		[System.Runtime.InteropServices.FieldOffset(12)] public int bottom;
	}

	#endregion
}
