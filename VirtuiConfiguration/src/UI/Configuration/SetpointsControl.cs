/*
 * Edits four setpoint records held by the settings manager, one at a time. Construction fills the
 * fixed choice lists, loads the setpoint list, then copies the selected record into the editors.
 * Picking a list item sets m_selectedSetpointIndex and reloads the editors. Every editor handler
 * writes straight back into SetpointSettingsList at that index, and skips the write while
 * m_loading is set so LoadData's own updates are not echoed back. Text boxes are validated on each
 * change, with errors shown through errorProvider. On Leave, each text box is reset to the stored
 * value.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using WizardWorks;
using log4net;
using EVTADOR.Windows.Forms.Navigation;
using EVTADOR.Windows.Forms;
using EVTADOR.VIRTUi.Settings;
using System.Globalization;
using EVTADOR.VIRTUi.Properties;


namespace EVTADOR.VIRTUi.UI.Configuration
{
    public partial class SetpointsControl : ChildListBoxBase, IConfigurationControl 
    {
        #region Instance variables
        /// <summary>
        /// True only while LoadData pushes stored values into the controls. Every change handler
        /// checks it, so those programmatic changes are neither validated nor written back to the
        /// settings.
        /// </summary>
        private bool m_loading = false;
        /// <summary>
        /// Zero-based index into SetpointSettingsList that all handlers read and write through. It
        /// is derived from the 1-based SetpointNumber, so setpoint 3 maps to index 2.
        /// </summary>
        private int m_selectedSetpointIndex;
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Both the source and the destination of every edit: handlers change its
        /// SetpointSettingsList entries directly, with no separate commit step in this control.
        /// </summary>
        private readonly ISettingsManager m_settingsManager;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SetpointsControl( ISettingsManager settingsManager )
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info("Entering SetpointsControl");
            }

            try
            {
                // Must run first, because the controls must exist and their event handlers must be
                // wired before anything below touches them.
                InitializeComponent();

                m_settingsManager = settingsManager;
                
                // Start on the first setpoint so LoadData has a valid index even before any list
                // selection is made.
                m_selectedSetpointIndex = 0;
                // The choice lists must be filled before LoadData, because LoadData selects
                // entries by matching their text. If a list were empty, no text would match and
                // the selection would be -1.
                InitializeControls();
                LoadList();
                // Loads the editors for index 0 directly, so they show the first setpoint whether
                // or not the selection made in LoadList raised an event.
                LoadData();	
            }
            finally
            {
                if( m_logger.IsInfoEnabled )
                {
                    m_logger.Info("Exiting SetpointsControl");
                    
                }
            }
        }

        private void bandValue_Leave( object sender, EventArgs e )
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering bandValue_Leave");
            }

            try
            {
                // Replaces whatever was typed with the stored value, discarding rejected input.
                // For example, typing "abc" over 5 sets the error but keeps 5 stored. On leaving,
                // the text becomes "5", TextChanged parses it, stores 5 again and clears the
                // error.
                bandValue.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].BandValue.ToString(CultureInfo.CurrentCulture);
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting bandValue_Leave" );
                }
            }
        }

        private void bandValue_TextChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering bandValue_TextChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    //Verify Band value
                    float bandValueInFloat;
                    // Accepts only positive numbers parsed in the current culture; "0", "-1" or
                    // non-numeric text set the error and leave the stored value alone. Because
                    // this runs on each keystroke, partial text is stored as it is typed, e.g. "1"
                    // is stored as 1 before "1.5" becomes 1.5.
                    if (float.TryParse(bandValue.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out bandValueInFloat) && (bandValueInFloat > 0))
                    {
                        m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].BandValue = bandValueInFloat;
                        // Valid input clears any error left by an earlier keystroke.
                        errorProvider.SetError(bandValue, string.Empty);
                    }
                    else
                    {
                        errorProvider.SetError(bandValue, Resources.EnterAValidBandValue);
                    }
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting bandValue_TextChanged" );
                }
            }
        }

        private void enableSetpoint_CheckedChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering enableSetpoint_CheckedChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    // The checkbox state is stored as soon as it changes; there is no validation
                    // for this field.
                    m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Enabled = enableSetpoint.Checked;
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting enableSetpoint_CheckedChanged" );
                }
            }
        }

        private void hysteresis_Leave( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering hysteresis_Leave" );
            }

            try
            {
                // Same reset as for the band value: the box ends up showing the stored hysteresis,
                // and the resulting TextChanged re-validates that value.
                hysteresis.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Hysteresis.ToString(CultureInfo.CurrentCulture);
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting hysteresis_Leave" );
                }
            }
        }

        private void hysteresis_TextChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering hysteresis_TextChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    //Verify hysteresis value
                    float hysteresisInFloat;
                    // Same rule as the band value: only a positive float parsed in the current
                    // culture is stored; anything else only sets the error.
                    if (float.TryParse(hysteresis.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out hysteresisInFloat) && (hysteresisInFloat > 0))
                    {
                        m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Hysteresis = hysteresisInFloat;
                        errorProvider.SetError(hysteresis, string.Empty);
                    }
                    else
                    {
                        errorProvider.SetError(hysteresis, Resources.EnterAValidHysteresisValue);
                    }
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting hysteresis_TextChanged" );
                }
            }
        }

        private void InitializeControls()
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering InitializeControls" );
            }

            try
            {
                //Set up the setpoint kind list
                setpointKindList.BeginUpdate();
                // Clearing first keeps the list from gaining duplicates if this method runs more
                // than once.
                setpointKindList.Items.Clear();
                // Items are the description strings of the enum members. LoadData finds them with
                // FindStringExact, and the selection handler turns them back with FindEnumValue,
                // so the text added here must be what both of those lookups expect.
                setpointKindList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointKinds.Gross));
                setpointKindList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointKinds.Net));
                setpointKindList.EndUpdate();

                //Set up the setpoint source list
                setpointSourceList.BeginUpdate();
                setpointSourceList.Items.Clear();
                // Digital outputs are offered as the strings "1" to "4". The Digout number is
                // matched against this text in LoadData and parsed back from it in the selection
                // handler.
                for( int index = 0; index < 4; index++ )
                {			
                    setpointSourceList.Items.Add((index+1).ToString(CultureInfo.CurrentCulture));
                }
                setpointSourceList.EndUpdate();

                //Set up the setpoint trip type list
                setpointTripList.BeginUpdate();
                setpointTripList.Items.Clear();

                // Four trip types, added as description strings like the kind list. Selection is
                // matched by text, not by position, so the order here only affects what the user
                // sees.
                setpointTripList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointTripTypes.Higher));
                setpointTripList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointTripTypes.Lower));
                setpointTripList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointTripTypes.Inband));
                setpointTripList.Items.Add(EdpEnumDescriptionAttribute.FromMember(SetpointTripTypes.Outband));
                setpointTripList.EndUpdate();
            }
            finally
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting InitializeControls" );
                }
            }
        }

        private void itemsList_SelectedIndexChanged( object sender, EventArgs e )
        {	
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering itemsList_SelectedIndexChanged" );
            }

            try
            {
                // Ignores events raised while nothing is selected, such as when the list is
                // cleared.
                if(itemsList.SelectedItems.Count > 0)
                {
                    // Get the item from the list box
                    ImageListBoxItem item = itemsList.SelectedItem as ImageListBoxItem;
                    if (item != null)
                    {
                        //Get the point number
                        m_selectedSetpointIndex = ((SetpointSettings)item.Item).SetpointNumber - 1;
                        LoadData();
                    }
                }
            }
            finally
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting itemsList_SelectedIndexChanged" );
                }
            }
        }

        /// <summary>
        /// Loads the data of the selected setpoint.
        /// </summary>
        private void LoadData()
        {			
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering LoadData" );
            }

            try
            {
                // Set before any control is changed, so every handler triggered by the assignments
                // below returns without writing to the settings.
                m_loading = true;

                enableSetpoint.Checked = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Enabled;
                // The stored enum is turned into its description and looked up in the list. If no
                // item matches, FindStringExact returns -1, which clears the selection.
                setpointKindList.SelectedIndex = setpointKindList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Kind));
                setpointValue.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Value.ToString(CultureInfo.CurrentCulture);
                // Digout is matched as text against the items "1" to "4"; for example, a Digout of
                // 3 selects index 2.
                setpointSourceList.SelectedIndex = setpointSourceList.FindStringExact(m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Digout.ToString(CultureInfo.CurrentCulture));
                setpointTripList.SelectedIndex = setpointTripList.FindStringExact(EdpEnumDescriptionAttribute.FromMember(m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Trip));
                bandValue.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].BandValue.ToString(CultureInfo.CurrentCulture);
                hysteresis.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Hysteresis.ToString(CultureInfo.CurrentCulture);

                // The texts above were set while m_loading was true, so validation did not run.
                // Clearing the errors here removes icons left over from the previously selected
                // setpoint.
                errorProvider.SetError(bandValue, string.Empty);
                errorProvider.SetError(setpointValue, string.Empty);
                errorProvider.SetError(hysteresis, string.Empty);

                // From here on, user edits are written back to the selected record again.
                m_loading = false;
            }
            finally
            {
              if( m_logger.IsInfoEnabled )
                    {
                        m_logger.Info( "Exiting LoadData" );
                    }
            }
        }

        /// <summary>
        /// Loads the list control with the different setpoints
        /// </summary>
        private void LoadList()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadList");
            }

            try
            {
                // BeginUpdate and EndUpdate batch the additions into a single repaint.
                itemsList.BeginUpdate();
                itemsList.Items.Clear();
                // Exactly four entries are built from indices 0 to 3, so SetpointSettingsList must
                // hold at least four records. Each entry wraps the settings object itself and uses
                // image index 0.
                for ( int index = 0; index < 4; index++ )
                {
                    ImageListBoxItem item = new ImageListBoxItem( m_settingsManager.SetpointSettingsList[index], 0 );
                    itemsList.Items.Add(item);
                }

                itemsList.EndUpdate();
                // Selecting the first entry gives the list an active item that matches the index
                // set in the constructor.
                if( itemsList.Items.Count > 0 )
                {
                    itemsList.SelectedIndex = 0;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadList");
                }
            }
        }

        private void setpointKindList_SelectedIndexChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering setpointKindList_SelectedIndexChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    // Turns the selected description text back into its enum value, the reverse of
                    // the FromMember call used to fill the list, and stores it on the current
                    // record.
                    m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Kind = ( SetpointKinds )EdpEnumDescriptionAttribute.FindEnumValue(setpointKindList.Text, typeof(SetpointKinds) );
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting setpointKindList_SelectedIndexChanged" );
                }
            }
        }

        private void setpointSourceList_SelectedIndexChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering setpointSourceList_SelectedIndexChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    // Parses the selected text, one of "1" to "4", so choosing "2" stores a Digout
                    // of 2.
                    m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Digout = int.Parse(setpointSourceList.Text, CultureInfo.CurrentCulture);
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting setpointSourceList_SelectedIndexChanged" );
                }
            }
        }

        private void setpointTripList_SelectedIndexChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering setpointTripList_SelectedIndexChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    // Turns the selected description back into a trip type, using the same
                    // text-to-enum mapping as the kind list.
                    m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Trip = (SetpointTripTypes)EdpEnumDescriptionAttribute.FindEnumValue(setpointTripList.Text, typeof(SetpointTripTypes));
                }
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting setpointTripList_SelectedIndexChanged" );
                }
            }
        }

        private void setpointValue_Leave( object sender, EventArgs e )
        {
             if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering setpointValue_Leave" );
            }

            try
            {
                 // Resets the text to the stored value, discarding input that failed to parse. The
                 // TextChanged this triggers re-validates the stored value and clears the error.
                 setpointValue.Text = m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Value.ToString(CultureInfo.CurrentCulture);
            }
            finally 
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting setpointValue_Leave" );
                }
            }
        }

        private void setpointValue_TextChanged( object sender, EventArgs e ) 
        {
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "Entering setpointValue_TextChanged" );
            }

            try
            {
                if( m_loading == false )
                {
                    float weightInFloat;
                    // Unlike the band value and hysteresis, any float that parses is accepted
                    // here, including zero and negative numbers; only text that does not parse is
                    // rejected.
                    if (float.TryParse(setpointValue.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out weightInFloat))
                    {
                        m_settingsManager.SetpointSettingsList[m_selectedSetpointIndex].Value = weightInFloat;
                        errorProvider.SetError(setpointValue, string.Empty);
                    }
                    else
                    {
                        errorProvider.SetError(setpointValue, Resources.EnterAValidSetpointValue);
                    }
                }
            }
            finally
            {
                if ( m_logger.IsInfoEnabled )
                {
                    m_logger.Info( "Exiting setpointValue_TextChanged" );
                }
            }
        }
        /// <summary>
        /// Called after the configuration data has been saved.
        /// </summary>
        public void RefreshData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering RefreshData");
            }

            try
            {
                // Reloads the current setpoint's values from the settings manager while keeping
                // the current selection; the setpoint list itself is not rebuilt.
                LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting RefreshData");
                }
            }
        }
    }
}
