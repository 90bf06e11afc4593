/*
 * Draws an indeterminate progress indicator: a row of squares or dots with a highlight that moves
 * along it while running. Start launches a background thread that advances the highlight index
 * under backgroundLock, sleeps for changeDelay milliseconds and posts Invalidate to the UI thread
 * with BeginInvoke. OnPaint reads the same indices under that lock and draws each element at a
 * size that depends on whether it is current, previous or plain. Stop signals a ManualResetEvent
 * and joins the thread, and Dispose calls Stop. The element count is recomputed from Width on
 * layout and resize, and MotionStyle is guarded by a reader/writer lock because the worker reads
 * it on every step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

using EVTADOR.Threading;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// An indeterminate progress control.
	/// </summary>
	public class NonProgressBar : System.Windows.Forms.UserControl
	{
		#region Types
		/// <summary>
		/// The style of the highlight motion.
		/// </summary>
		public enum HighlightMotionStyle
		{
			/// <summary>
			/// Left to right motion
			/// </summary>
			LeftToRight = 0,
			/// <summary>
			/// Bouncy, like the windows loading screen status bar
			/// </summary>
			Bouncy = 1
		};

		/// <summary>
		/// The style that the elements will be drawn with.
		/// </summary>
		public enum VisualStyle
		{
			/// <summary>
			/// Squares
			/// </summary>
			Squares = 0,
			/// <summary>
			/// Dots
			/// </summary>
			Dots = 1
		};
		#endregion

		#region Delegates
		/// <summary>
		/// Lets DrawProgressElements pass either Graphics.FillRectangle or Graphics.FillEllipse,
		/// depending on visualStyle, through one call shape.
		/// </summary>
		delegate void DrawFilledElementFunctor(Brush brush, Rectangle rect);

		/// <summary>
		/// Same idea for outlines: Graphics.DrawRectangle or Graphics.DrawEllipse.
		/// </summary>
		delegate void DrawOutlineElementFunctor(Pen pen, Rectangle rect);
		#endregion

		#region Fields
		/// <summary>
		/// Bouncy mode direction: 0 moves the highlight right, 1 moves it left. Only the worker
		/// thread toggles it.
		/// </summary>
		int bouncyDirection;
 
		const int RECT_SIDE_SIZE = 8;

		/// <summary>
		/// Number of elements that fit in the current width. It is written by UpdateTotalSquares
		/// and read both by painting and by the worker thread.
		/// </summary>
		int totalSquares;

		/// <summary>
		/// Pixels from one element's left edge to the next. The constructor sets it to 14, an
		/// 8-pixel element plus a 6-pixel gap.
		/// </summary>
		int stepSize;

		HighlightMotionStyle highlightMotionStyle;

		VisualStyle visualStyle;
		BorderStyle borderStyle;

		private bool useThemes;
		XPThemeManager themeManager;

		private Color highlightColor = Color.Red;

		private int changeDelay = 150;

		private Color borderColor = Color.Black;

		/// <summary>
		/// Set by Start and cleared by Stop. ChangeDelay ignores writes while it is true.
		/// </summary>
		bool isRunning;

		/// <summary>
		/// Created by Start and signalled by Stop. The worker polls it once per step.
		/// </summary>
		ManualResetEvent stopEvent;

		Thread backgroundThread;

		/// <summary>
		/// Lets the worker skip its final repaint once disposal has begun.
		/// </summary>
		bool disposed;

		/// <summary>
		/// Index drawn at the intermediate 10x10 size, where -1 means none. Both indices are shared
		/// with the worker and guarded by backgroundLock.
		/// </summary>
		int previousHighlightPosition = -1;
		int currentHighlightPosition = -1;
		object backgroundLock = new Object();

		/// <summary>
		/// Guards highlightMotionStyle between the MotionStyle property and the worker loop.
		/// </summary>
		ReaderWriterLock propertyLock = new ReaderWriterLock();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="NonProgressBar"/> class.
		/// </summary>
		public NonProgressBar()
		{
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint| ControlStyles.DoubleBuffer , true );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			stepSize = 14;
			// InitializeComponent has just set Width to 24, so this gives (24 - 6) / 14 = 1
			// element until the next resize.
			UpdateTotalSquares();

			// themeManager is only created when the application is themed. Its users check
			// IsAppThemed before touching it.
			if( XPThemeManager.IsAppThemed )
			{
				themeManager = new XPThemeManager( this );
			}
		}
		#endregion

		#region Methods
		#region IDisposable Members
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Set before Stop so the exiting worker does not post Invalidate to a control
				// being torn down.
				disposed = true;
				Stop();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#endregion

		#region Handlers

		#region Base Control
		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="e"><see cref="PaintEventArgs"/></param>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// The border is painted first so the elements draw over it.
			DrawBorder( e );
			DrawProgressElements( e.Graphics );
		}

		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="levent"><see cref="LayoutEventArgs"/></param>
		protected override void OnLayout( LayoutEventArgs levent )
		{
			base.OnLayout( levent );
			// Width may have changed, so the element count is refreshed before the repaint.
			UpdateTotalSquares();
			this.Invalidate();
		}

		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/></param>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			UpdateTotalSquares();
			this.Invalidate();
		}
		#endregion
		#endregion

		#region Implementation
		void UpdateTotalSquares()
		{
			if( stepSize > 0 )
			{
				// Six pixels are held back for the left margin. For example, Width 200 gives (200
				// - 6) / 14 = 13 elements. The stepSize check keeps the division from running with
				// zero.
				totalSquares = ( this.Width - 6 ) / stepSize;
			}
		}

		void DrawBorder( PaintEventArgs e )
		{
			// The themed border needs UseThemes on, a border style other than None and an active
			// theme. Otherwise the border is drawn by hand from borderStyle.
			if (useThemes && borderStyle != BorderStyle.None
				&& XPThemeManager.IsAppThemed)
			{
				// The theme data is opened and closed around each paint rather than held between
				// paints.
				themeManager.OpenThemeData( "PROGRESS" );
				themeManager.DrawThemeBackground( e.Graphics, 1, 1, new Rectangle( new Point( 0, 0 ), new Size( this.Width - 1, this.Height - 1 ) ), e.ClipRectangle );
				themeManager.CloseThemeData();
			}
			else
			{
				// FixedSingle is a 1-pixel rectangle in borderColor. Fixed3D is a sunken edge:
				// dark top and left, light bottom and right.
				if( borderStyle == BorderStyle.FixedSingle )
				{
					e.Graphics.DrawRectangle( new Pen( borderColor ), new Rectangle( new Point( 0, 0 ), new Size( this.Width - 1, this.Height - 1 ) ) );
				}
				else if( borderStyle == BorderStyle.Fixed3D )
				{
					//Top Edge
					e.Graphics.DrawLine( SystemPens.ControlDark, new Point( 0, 0 ), new Point( this.Width - 1, 0 ) );
					//Left Edge
					e.Graphics.DrawLine( SystemPens.ControlDark, new Point( 0, 0 ), new Point( 0, this.Height - 2 ) );
					
					//Bottom Edge
					e.Graphics.DrawLine( SystemPens.ControlLightLight, new Point( 0, this.Height - 1 ), new Point( this.Width - 1, this.Height - 1 ) );
					//Right Edge
					e.Graphics.DrawLine( SystemPens.ControlLightLight, new Point( this.Width - 1, 1 ), new Point( this.Width - 1, this.Height - 1 ) );
				}
			}
		}

		void DrawFilledElement( DrawFilledElementFunctor functor , Brush brush, Rectangle rect )
		{
			functor( brush, rect );
		}

		void DrawOutlineElement( DrawOutlineElementFunctor functor, Pen pen, Rectangle rect )
		{
			functor( pen, rect );
		}

		/// <summary>
		/// Elements start at x = 6 and step by stepSize. y = Height / 2 - 4 centres the 8-pixel
		/// element, so Height 24 gives y = 8. The previous highlight grows to 10x10 and the current
		/// one to 12x12 in the highlight colour, each shifted up-left to stay centred.
		/// </summary>
		void DrawProgressElements( Graphics g )
		{
			int currentHilite = -1;
			int prevHilite = -1;
			Size sz = new Size( 8, 8 );
			int y = this.Height / 2 - 4;
			int x = 6;

			for( int i = 0; i < totalSquares; ++i )
			{
				if( !DesignMode )
				{
					// The indices are re-read under the lock for every element because the worker
					// can change them mid-paint. In design mode both stay -1, so no element is
					// highlighted.
					using( TimedLock location = TimedLock.Lock(backgroundLock) )
					{
						currentHilite = currentHighlightPosition;
						prevHilite = previousHighlightPosition;
					}
				}
				// Example: current 3 and previous 2 give element 2 at 10x10, element 3 at 12x12
				// and all others at 8x8.
				if( ( i != currentHilite ) && ( i != prevHilite ) )
				{
					DrawFilledElement( ( visualStyle == VisualStyle.Squares ) ? new DrawFilledElementFunctor(g.FillRectangle) : new DrawFilledElementFunctor(g.FillEllipse) , new SolidBrush( useThemes ? getThemedForeColor() : this.ForeColor ), new Rectangle( new Point( x, y ), sz ) );
				}
				else if( i == prevHilite )
				{
					DrawFilledElement( ( visualStyle == VisualStyle.Squares ) ? new DrawFilledElementFunctor(g.FillRectangle) : new DrawFilledElementFunctor(g.FillEllipse) , new SolidBrush( useThemes ? getThemedForeColor() : this.ForeColor ), new Rectangle( new Point( x - 1 , y - 1 ), new Size( 10, 10 ) ) );
				}
				else
				{
					DrawFilledElement( ( visualStyle == VisualStyle.Squares ) ? new DrawFilledElementFunctor(g.FillRectangle) : new DrawFilledElementFunctor(g.FillEllipse) , new SolidBrush( useThemes ? getThemedHighlightColor() : highlightColor ), new Rectangle( new Point( x - 2 , y - 2 ), new Size( 12, 12 ) ) );
				}
				if( !DesignMode )
				{
					// Only the current element gets the 2-pixel WhiteSmoke ring, 14x14 at x - 3, y
					// - 3.
					if( i == currentHilite )
						DrawOutlineElement( ( visualStyle == VisualStyle.Squares ) ? new DrawOutlineElementFunctor( g.DrawRectangle ) : new DrawOutlineElementFunctor( g.DrawEllipse ) , new Pen( Color.WhiteSmoke, 2.0F ), new Rectangle( new Point( x - 3 , y - 3 ), new Size( 14, 14 ) ) );
				}
				x += stepSize;
			}
		}

		/// <summary>
		/// Chooses the element colour from the active visual style's file and colour-scheme names.
		/// Unlisted themes fall back to SystemColors.Highlight, and ForeColor is used when the
		/// application isn't themed.
		/// </summary>
		private Color getThemedForeColor()
		{
			if( XPThemeManager.IsAppThemed )
			{
				string tf = themeManager.GetThemeFileName();
				string cn = themeManager.GetThemeColorName();
				if( tf.IndexOf("Luna.msstyles") >= 0 )
				{
					if( cn == "NormalColor" )
						return Color.FromArgb( 40, 210, 43 );
					else if( cn == "HomeStead" )
						return Color.FromArgb( 228, 134, 74 );
					else
						return Color.FromArgb( 131, 174, 118 );
				}
				else if( tf.IndexOf("Royale.msstyles") >= 0 )
					return Color.FromArgb(59, 208, 71);
				else
					return SystemColors.Highlight;
			}
			else
				return ForeColor;
		}
		
		/// <summary>
		/// Same lookup for the current element's colour, falling back to highlightColor when the
		/// application isn't themed.
		/// </summary>
		private Color getThemedHighlightColor()
		{
			if( XPThemeManager.IsAppThemed )
			{
				string tf = themeManager.GetThemeFileName();
				string cn = themeManager.GetThemeColorName();
				if( tf.IndexOf("Luna.msstyles") >= 0 )
				{
					if( cn == "NormalColor" )
						return Color.FromArgb( 149, 233, 150 );
					else if( cn == "HomeStead" )
						return Color.FromArgb( 233, 168, 127 );
					else
						return Color.FromArgb( 195, 227, 186 );
				}
				else if( tf.IndexOf("Royale.msstyles") >= 0 )
					return Color.FromArgb(  29, 235, 44 );
				else
					return SystemColors.Highlight;
			}
			else
				return highlightColor;
		}


		/// <summary>
		/// Worker loop started by Start. Each pass reads the motion style, moves the indices under
		/// backgroundLock, posts a repaint and sleeps. When the stop event is set, it resets both
		/// indices to -1 and repaints once more.
		/// </summary>
		void UpdateHighlightPosition()
		{	
			// A zero timeout makes this a non-blocking poll, so Stop can wait up to one
			// changeDelay for the loop to notice.
			while( !stopEvent.WaitOne( 0, false ) )
			{
				// Get the necessary properties
				propertyLock.AcquireReaderLock(1000);
				HighlightMotionStyle motionStyle;
				try
				{
					motionStyle = this.highlightMotionStyle;
				}
				finally
				{
					propertyLock.ReleaseReaderLock();
				}

				if( motionStyle == HighlightMotionStyle.LeftToRight )
				{
					using( TimedLock location = TimedLock.Lock( backgroundLock ) )
					{
						previousHighlightPosition = currentHighlightPosition;
						currentHighlightPosition++;
						
						// LeftToRight lets the index reach totalSquares itself, which matches no
						// element. With 5 elements the sequence is 0, 1, 2, 3, 4, 5, then back to
						// 0, so one step shows no current highlight.
						if( currentHighlightPosition > totalSquares )
						{
							currentHighlightPosition = 0;
						}
						try
						{
							// BeginInvoke posts the repaint to the UI thread without waiting. Any
							// exception, such as having no window handle yet, is swallowed.
							this.BeginInvoke( new MethodInvoker( this.Invalidate ) );
						}
						catch
						{
						}

					}
				}
				else	// bouncy ( windows loading screen )
				{
					using( TimedLock location = TimedLock.Lock( backgroundLock ) )
					{
						previousHighlightPosition = currentHighlightPosition;
						// With 4 elements the index runs 0, 1, 2, 3, where it is clamped and
						// turns, then 2, 1, 0. The next step would be -1, so it becomes 1 and
						// turns right again.
						if( bouncyDirection == 0 )
						{
							currentHighlightPosition++;
							if( currentHighlightPosition >= totalSquares - 1 )
							{
								currentHighlightPosition = totalSquares - 1;
								bouncyDirection = 1;
							}
						}
						else
						{
							currentHighlightPosition--;
							if( currentHighlightPosition < 0 )
							{
								currentHighlightPosition = 1;
								bouncyDirection = 0;
							}
						}
						try
						{
							this.BeginInvoke( new MethodInvoker( this.Invalidate ) );
						}
						catch
						{
						}
					}
				}
				// Read without a lock, since ChangeDelay only accepts writes while the bar is
				// stopped.
				Thread.Sleep(  changeDelay );
			}

			//Now draw it the correct way, for when the control starts again. 
			currentHighlightPosition = -1;
			previousHighlightPosition = -1;
			try
			{
				// When Dispose triggered the stop, the last repaint is skipped.
				if( !disposed )
					this.BeginInvoke( new MethodInvoker( this.Invalidate ) );
			}
			catch
			{
			}
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Name = "NonProgressBar";
			this.Size = new System.Drawing.Size(24, 24);
		}
		#endregion

		#region Interface
		#region Methods
		/// <summary>
		/// Starts the indeterminate progress indicator
		/// </summary>
		public void Start()
		{
			// A thread is created only when none exists, so repeated Start calls while running do
			// nothing.
			if( backgroundThread == null )
			{	
				backgroundThread = new Thread( new ThreadStart( UpdateHighlightPosition ) );
				// The event exists before the thread starts, so the worker's first poll finds it.
				stopEvent = new ManualResetEvent(false);
				backgroundThread.Start();
				isRunning = true;
			}
		}

		/// <summary>
		/// Stops the indeterminate progress indicator
		/// </summary>
		public void Stop()
		{
			if( isRunning )
			{
				stopEvent.Set();
				// Blocks the caller until the worker leaves its loop, at most about one sleep
				// period. The worker only posts with BeginInvoke, so it never waits on the thread
				// blocked here.
				backgroundThread.Join();
				stopEvent = null;
				backgroundThread = null;
				isRunning = false;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the color of the highlight 
		/// </summary>
		[Category("Appearance"), Description("The color of the active indicator.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color HighlightColor
		{
			get
			{
				return highlightColor;
			}
			set
			{
				highlightColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the delay time between draw steps, must be a value between 0 and 1000 (in milliseconds).
		/// </summary>
		[Category("Behavior"), Description("The delay time between steps.")]
		[DefaultValue(150)]
		public int ChangeDelay
		{
			get
			{
				return changeDelay;
			}
			set
			{
				// Writes made while running are dropped. Otherwise the value is clamped, so 2000
				// becomes 1000 and -5 becomes 0.
				if( !isRunning )
				{
					if( value < 0 )
						value = 0;
					if( value > 1000 )
						value = 1000;
					changeDelay = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the motion style of the highlight.
		/// </summary>
		[Category("Behavior"), Description("The style of the highlight indicator.")]
		[DefaultValue(HighlightMotionStyle.LeftToRight)]
		public HighlightMotionStyle MotionStyle
		{
			get
			{
				// AcquireReaderLock throws ApplicationException if the lock cannot be had within
				// 10 seconds.
				propertyLock.AcquireReaderLock( 10000 );
				try
				{
					return highlightMotionStyle;
				}
				finally
				{
					propertyLock.ReleaseReaderLock();
				}
			}
			set
			{
				// No Invalidate is needed here; the worker picks up the new style on its next
				// pass.
				propertyLock.AcquireWriterLock( 10000 );
				try
				{
					highlightMotionStyle = value;
				}
				finally
				{
					propertyLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="VisualStyle"/>.
		/// </summary>
		[Category("Appearance"), Description("The visual style of the control.")]
		[DefaultValue(VisualStyle.Squares)]
		public VisualStyle Style
		{
			get
			{
				return visualStyle;
			}
			set
			{
				visualStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the border style of the control. Must be either <see cref="BorderStyle.None"/>, <see cref="BorderStyle.FixedSingle"/>, or <see cref="BorderStyle.Fixed3D"/>
		/// </summary>
		[Category("Appearance"), Description("The border style of the control.")]
		[DefaultValue(BorderStyle.None)]
		public BorderStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				borderStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the border color. Ignored if <see cref="UseThemes"/> is true and <see cref="XPThemeManager.IsAppThemed"/> is true.
		/// </summary>
		[Category("Appearance"), Description("The border color of the control.")]
		[DefaultValue(typeof(Color), "Black")]
		public Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				borderColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets if the control should use themed colors.
		/// </summary>
		[Category("Appearance"), Description("Get/Set if the control uses theme colors.")]
		[DefaultValue(false)]
		public bool UseThemes
		{
			get
			{
				return useThemes;
			}
			set
			{
				useThemes = value;
				this.Invalidate();
			}
		}
		#endregion
		#endregion
	}
}
