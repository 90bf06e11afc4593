using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// This class allows the developer to change cursors wrapped in a using statement. At the end
	/// of the using statement, the Cursor is restored to the previous cursor. This also protects
	/// the developer from changing a backgound thread, because BeginInvoke is used to set the 
	/// form's cursor.
	/// </summary>
	public class CursorChanger : IDisposable
	{
		private delegate void SetCursorInvoker( Cursor newCursor );

		private Cursor m_oldCursor;
		private Form m_form;


		/// <summary>
		/// Initializes a new instance of the <see cref="CursorChanger" /> class.
		/// </summary>
		public CursorChanger()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CursorChanger" /> class.
		/// </summary>
		/// <param name="form">The form.</param>
		public CursorChanger( Form form )
		{
			m_form = form;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CursorChanger"/> class.
		/// </summary>
		/// <param name="newCursor">The new cursor.</param>
		public CursorChanger( Cursor newCursor ) :
			this( newCursor, null )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CursorChanger"/> class.
		/// </summary>
		/// <param name="newCursor">The new cursor.</param>
		/// <param name="form">The form.</param>
		public CursorChanger( Cursor newCursor, Form form )
		{
			m_form = form;
			SetCursor( newCursor );
		}

		/// <summary>
		/// Change the cursor back
		/// </summary>
		public void Dispose()
		{
			Restore();
		}

		/// <summary>
		/// Change the cursor back
		/// </summary>
		public void Restore()
		{
			if( m_form != null )
			{
				if( ! m_form.InvokeRequired )
				{
					m_form.Cursor = m_oldCursor;
				}
				else
				{
					// Re-entering Restore through BeginInvoke runs the same method on the form's
					// UI thread, where InvokeRequired is false, so the cursor is set there. The
					// call returns before that happens.
					MethodInvoker delegateInstance = new MethodInvoker( Restore );
					m_form.BeginInvoke( delegateInstance );
				}
			}
			else
			{
				// With no form, only Cursor.Current is reset. That is the application-wide wait
				// cursor, not any form's Cursor property.
				Cursor.Current = m_oldCursor;
			}
		}

		/// <summary>
		/// Set a new Cursor on the form, or the current cursor if no form
		/// was specified
		/// </summary>
		/// <param name="newCursor"></param>
		public void SetCursor( Cursor newCursor )
		{
			if( m_form != null )
			{
				if( ! m_form.InvokeRequired )
				{
					// The old cursor is captured here so that Restore can put it back. Calling
					// SetCursor twice overwrites it, so Restore then returns to the second-to-last
					// cursor.
					m_oldCursor = m_form.Cursor;
					m_form.Cursor = newCursor;
				}
				else
				{
					// Marshalled calls capture m_oldCursor on the UI thread later. A Restore
					// queued after this call will also run after it, so the order is kept.
					SetCursorInvoker delegateInstance = new SetCursorInvoker( SetCursor );
					m_form.BeginInvoke( delegateInstance, new object[] { newCursor } );
				}
			}
			else
			{
				m_oldCursor  = Cursor.Current;
				Cursor.Current = newCursor;
			}
		}

		/// <summary>
		/// Gets or sets the form.
		/// </summary>
		/// <value>The form.</value>
		public Form Form
		{
			get
			{
				return m_form;
			}
			set
			{
				m_form = value;
			}
		}
	}
}
