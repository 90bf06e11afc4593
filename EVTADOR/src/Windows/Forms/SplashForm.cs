using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.IO;

namespace EVTADOR.Windows.Forms{
    /// <summary>
    /// Borderless, topmost splash form clipped to a rounded shape. Its text areas are painted only
    /// once their rectangles are set. It hides on click or after MaximumDisplayTime seconds.
    /// </summary>
    public class SplashForm : System.Windows.Forms.Form{
        #region Methods and Properties
		//Methods
		public void HideSplashScreen(){
			Hide();
			Close();
		}

		public void SetStatus(string message){
			if(this.InvokeRequired == false){
				//Set the status text.
				m_statusText = message;

				// With an empty rectangle OnPaint draws no status at all, so this only refreshes
				// the whole form.
				if(m_statusRect==Rectangle.Empty){
					//Need to invalidate entire control.  Expensive!
					Invalidate();
				}
				else{
					//Invalidate just the status area.
					Invalidate(m_statusRect);

				}
			}
			else
			{
				//Jump over to the GUI thread and establish the status.
				//This way an outside thread can resue the splash form
				//for ProgressBar indication, leaving the original
				//thread to do the real processing.
				SetStatusInvoker si = new SetStatusInvoker(SetStatus);
				// BeginInvoke returns at once, so the calling thread does not wait for the
				// repaint. Before the handle exists InvokeRequired is false, so the direct branch
				// runs instead.
				this.BeginInvoke(si,new Object[]{message});
			}
		}

		//Properties
		public Int32 MaximumDisplayTime{
			get{lock(this){return m_maxDisplayTime;}}
			// Only the store is locked. StartTimer re-reads the value through the locked getter,
			// possibly on the GUI thread after Invoke.
			set{lock(this){m_maxDisplayTime=value;} StartTimer();}
		}

		public Image BackgroundPicture{
			get{return BackgroundImage;}
			// The form takes the picture's size. A null value throws here, before anything
			// changes.
			set{
				//Set the size of the control to that of the picture.
				Size = value.Size;
				//Set the background status of the image.
				BackgroundImage=value;

				//Refresh the control.
				Refresh();
			}
		}

		/// <summary>
		/// Resources are looked up by manifest name in the assembly that calls this setter. If none
		/// is found the path is still stored but the picture is unchanged.
		/// </summary>
		public string BackgroundPictureResourcePath{
			get{return m_resourcePath;}
			set
			{
				//Store the resource path.
				m_resourcePath = value;

                // get a hold of the current assembly
                Assembly a = Assembly.GetCallingAssembly();

				//Open the resource stream.
				Stream str = a.GetManifestResourceStream(m_resourcePath);

				//Build an image from it.
				if(str!=null){
					// An Image built by FromStream needs its stream open while the image is in
					// use.
					Image backTmp = Image.FromStream(str);
				    BackgroundPicture = backTmp;}
			}
		}

		public Rectangle StatusLocation{
			get{return m_statusRect;}
			set{
				//Store.
				m_statusRect=value;
				//Invalidate entire form.  Again expensive!
				Invalidate();
			}
		}

		public Color StatusColor{
			get{return	m_statusForeColor;}
			set{
				//Store.
				m_statusForeColor=value;

				//Better yet - try to only invalidate the current string bounds
				if(m_statusRect==Rectangle.Empty){
					//Need to invalidate entire control.  Expensive!
					Invalidate();
				}
				else{
					//Invalidate just the status area.
					Invalidate(m_statusRect);
				}
			}
		}

		public string Copyright{
			get{return m_copyrightText;}
			set{
				//Store the value.
				m_copyrightText = value;
				if(m_copyrightRect==Rectangle.Empty){
					//Need to invalidate entire control.  Expensive!
					Invalidate();
				}
				else{
					//Invalidate just the copyright area.
					Invalidate(m_copyrightRect);
				}
			}
		}

		public Color CopyrightColor{
			get{return m_copyrightForeColor;}
			set{
				//Store.
				m_copyrightForeColor=value;

				//Better yet - try to only invalidate the current string bounds
				if(m_copyrightRect==Rectangle.Empty){
					//Need to invalidate entire control.  Expensive!
					Invalidate();
				}
				else{
					//Invalidate just the copyright area.
					Invalidate(m_copyrightRect);
				}
			}
		}

		public Rectangle CopyrightLocation{
			get{return m_copyrightRect;}
			set{
				//Store.
				m_copyrightRect=value;
				//Invalidate entire form.  Again expensive!
				Invalidate();
			}
		}
    #endregion

    #region Elements
		//Delegate to allow cross thread control of this object.
		private delegate void SetStatusInvoker(string message);

		//Locals
		//Stores the time within the display cycle.
		Int32 m_maxDisplayTime;

		//Defaults.
		string m_copyrightText = "";
		Color m_copyrightForeColor = Color.WhiteSmoke;
		Rectangle m_copyrightRect = Rectangle.Empty;

		string m_statusText = "";
		Color m_statusForeColor = Color.Black;
		Rectangle m_statusRect = Rectangle.Empty;

		//Internal count of ticks.
		//To operate like a progressbar, recommend MaximumDisplayTime
		//to 100, and use SetStatus() to set your progressbar status.
		Int32 m_cycleCount = 1;

		string m_resourcePath = "";

		// Summary: Required designer variable.
        private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		#endregion		

        #region Constructor, Destructor, and Standard Methods

        public SplashForm(){
            // Required for designer support
            InitializeComponent();
            // No handle exists yet, so this runs directly and repaints the whole form.
            SetStatus("");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ){
            if( disposing ){
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		protected override void OnPaint(PaintEventArgs e){
			base.OnPaint(e);

			//Copyright background.
			if(m_copyrightRect!=Rectangle.Empty){
				// Drawn in the form's Font and wrapped within the rectangle.
				e.Graphics.DrawString(
					m_copyrightText,
					this.Font,
					new SolidBrush(m_copyrightForeColor),
					m_copyrightRect);
			}

			//Preload/Status background
			if(m_statusRect!=Rectangle.Empty){
				//Paint this using Arial, with bold appearance.
				using (Font susFont = new Font("Arial",9,FontStyle.Bold)) {

					StringFormat sFormat = new StringFormat();
					// Centres the status horizontally within its rectangle.
					sFormat.Alignment=StringAlignment.Center;


					e.Graphics.DrawString(
						m_statusText,
						susFont,
						new SolidBrush(m_statusForeColor),
						m_statusRect,
						sFormat);
					}
			}
		}		

		private void SetRegion(){
			using(System.Drawing.Drawing2D.GraphicsPath gp =
					  GraphicsHelper.GetRoundedRectanglePath(ClientRectangle, 10)){
					// The region follows ClientRectangle at call time, so it is rebuilt on Load
					// and on every Resize.
					Region = new System.Drawing.Region(gp);
			}
		}

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(575, 328);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.TopMost = true;
            this.Resize += new System.EventHandler(this.SplashForm_Resize);
            this.Click += new System.EventHandler(this.SplashForm_Click);
            this.Load += new System.EventHandler(this.SplashForm_Load);
        }
        #endregion

		private void SplashForm_Click(object sender, System.EventArgs e){
			HideSplashScreen();
		}

		/// <summary>
		/// The count starts at 1 and is raised before the test. With MaximumDisplayTime 5 the form
		/// hides on the fifth tick, about five seconds after the timer starts.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e){
			//Increment count.
			m_cycleCount++;

			//Check to see if we're over, and should hide.
			if(m_cycleCount>m_maxDisplayTime){
				HideSplashScreen();
			}
		}

		private void SplashForm_Load(object sender, System.EventArgs e){
			SetRegion();
		}

		private void SplashForm_Resize(object sender, System.EventArgs e){
			SetRegion();
		}	

		/// <summary>
		/// Ticks every 1000 ms, so MaximumDisplayTime counts seconds. A value of zero or less
		/// leaves the timer stopped, and the form stays until clicked or hidden.
		/// </summary>
		private void StartTimer(){
			//Only attempt to start the timer
			//on the GUI thread.
			if(this.InvokeRequired == false){
				//Establish the Invoke Timer.
				timer1.Interval=1000;

				//Safety check to see if zero or negative
				//caused by cross thread fun.
				if(MaximumDisplayTime>0){
					//Resume the Invoke Timer.
					timer1.Start();
				}
			}
			else
			{
				//Jump back to the GUI thread and start the timer.
				MethodInvoker mi = new MethodInvoker(StartTimer);
				// Invoke blocks the caller until StartTimer has run on the GUI thread.
				this.Invoke(mi);
			}
		}
    }
}
