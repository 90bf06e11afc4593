/*
 * Keeps one shared instance that restores each registered form's saved position on registration
 * and saves it when the form closes, through FormPos's default settings file.
 */
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using EVTADOR.Support;


namespace EVTADOR.Windows.Forms
{
	public class FormPosManager
	{
		private static Mutex m_mutex = new Mutex();
		
		static FormPosManager		m_instance;
		static ArrayList			m_forms;


		private FormPosManager()
		{
			m_forms = new ArrayList();
		}	// ctor


		/// <summary>
		/// The mutex makes the check and creation one step, so concurrent first calls still create
		/// one instance and one list.
		/// </summary>
		public static FormPosManager GetInstance()
		{
			m_mutex.WaitOne();
			
			if ( m_instance == null )
			{
				m_instance = new FormPosManager();
			}	// if
			
			m_mutex.ReleaseMutex();
			
			return ( m_instance );
		}	// GetInstance
		
		
		private void form_Closing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			Form	oForm = sender as Form;
			
			if ( oForm != null )
			{
				FormPos.SaveForm( (Form)sender );
				
				m_forms.Remove( oForm );
				oForm.Closing -= new System.ComponentModel.CancelEventHandler( this.form_Closing );
			}	// if
		}	// form_Closing
		
		
		public void RegisterForm( Form form )
		{
			// Manual start position lets the restored location below take effect.
			form.StartPosition = FormStartPosition.Manual;
			form.Closing += new System.ComponentModel.CancelEventHandler( this.form_Closing );
			
			m_forms.Add( form );
			
			// If nothing is stored or reading fails, only the location is centered.
			if ( ! FormPos.RestoreForm( form ) )
            {
				FormPos.CenterForm( form, true );
            } // if
		}	// RegisterForm
	}
}
