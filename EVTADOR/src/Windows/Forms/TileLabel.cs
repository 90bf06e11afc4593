/*
 * A label that fills its background in one of two exclusive modes before the base label draws the
 * text: tiling an image from an embedded image list, or a linear gradient. An optional one-pixel
 * border is drawn on top. With UseThemes on, gradient and border colors come from the current
 * visual style reported by the theme manager, and the gradient path forces ForeColor to white.
 * With UseThemes off, the LeftColor, RightColor and BorderColor properties are used. Every setter
 * invalidates, and TileImage and EnableGradient switch each other off.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms 
{
	public class TileLabel : System.Windows.Forms.Label
	{
		private XPThemeManager mgr;

		/// <summary>
		/// When true, theme-derived colors replace LeftColor, RightColor and BorderColor during
		/// painting.
		/// </summary>
		private bool _useThemes=true;

		/// <summary>
		/// Source of the tile images, loaded from the control's resource stream in
		/// InitializeComponent.
		/// </summary>
		internal System.Windows.Forms.ImageList imlTiles;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Index into imlTiles; TileImageIndex clamps it to the list's range.
		/// </summary>
		private int _imageIndex=0;
		private bool _tileImage=false;

		private Color _borderColor=SystemColors.Highlight;

		private Color _leftColor = SystemColors.Window;

		private Color _rightColor = SystemColors.Control;

		private LinearGradientMode _direction = LinearGradientMode.Horizontal;
		
		private bool _enableGradient = false;

		private bool _enableColorBorder = false;

		public TileLabel()
		{
			this.SetStyle ( ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
		
			// Creates imlTiles, which TileImageIndex and OnPaint read, so it has to run in the
			// constructor.
			InitializeComponent();

			mgr = new XPThemeManager ( this );			
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			
			// Both names are read once per paint and used by the gradient branch and the border
			// branch.
			string themeColor = mgr.GetThemeColorName();
			string theme = mgr.GetThemeFileName();		

			// Tiling is checked first; the setters keep only one of the two fill modes on.
			if ( _tileImage )
			{
				// A zero-size control has nothing to fill.
				if ( this.Width > 0 && this.Height > 0 )
				{
					Rectangle r = new Rectangle ( 0, 0, this.Width, this.Height );
					Image image = imlTiles.Images[_imageIndex];
					
					// The brush repeats the whole image across the client area, starting at the
					// top-left corner.
					TextureBrush brush = new TextureBrush ( image,
						new Rectangle( 0, 0, image.Width, image.Height ) );
					
					
					e.Graphics.FillRectangle ( brush, r );
					brush.Dispose();
				}
			}
			else if ( _enableGradient && this.Width > 1 && this.Height > 1 )
			{
				// With a border, the fill is one pixel smaller each way to match the border
				// rectangle; the size checks above keep it at least 1 by 1.
				Rectangle rect;
				if ( _enableColorBorder )
					rect = new Rectangle ( 0, 0, this.Width-1, this.Height-1 );
				else
					rect = new Rectangle ( 0, 0, this.Width, this.Height );

				LinearGradientBrush brush;
                
				if ( this._useThemes )
				{
					Color left=_leftColor;
					Color right=_rightColor;

					// Fixed color pairs are picked by theme file name and color scheme name; any
					// other theme, or an unthemed application, gives a flat ControlDark fill.
					if ( XPThemeManager.IsAppThemed )
					{
						if ( theme.IndexOf ( "Luna.msstyles" ) >= 0 )
						{
							if ( themeColor=="NormalColor" )
							{
								left = Color.FromArgb ( 89, 135, 214 );
								right = Color.FromArgb ( 3, 56, 147 );
							}
							else if ( themeColor=="HomeStead" )
							{
								left = Color.FromArgb ( 175, 192, 130 );
								right = Color.FromArgb ( 99, 122, 68 );
							}
							else
							{
								left = Color.FromArgb ( 168, 167, 191 );
								right = Color.FromArgb ( 112, 111, 145 );
							}
							
							this.ForeColor=Color.White;
						}
						else if ( theme.IndexOf ( "Royale.msstyles" ) >= 0 )
						{							
							left = Color.FromArgb ( 168, 167, 191 );
							right = Color.FromArgb ( 112, 111, 145 );					

							this.ForeColor=Color.White;
						}
						else
						{
							left = SystemColors.ControlDark;
							right = SystemColors.ControlDark;

							this.ForeColor=Color.White;
						}
					}
					else
					{
						left = SystemColors.ControlDark;
						right = SystemColors.ControlDark;

						this.ForeColor=Color.White;
					}                    
					
					brush = new LinearGradientBrush( rect,left,right,this._direction );
				}
				else
					brush = new LinearGradientBrush( rect,_leftColor,_rightColor,this._direction );

				e.Graphics.FillRectangle ( brush, rect );				
			}

			// Width-1 and Height-1 are needed because DrawRectangle includes the right and bottom
			// edges, so a full-size rectangle would fall outside the client area.
			if ( _enableColorBorder && this.Width > 1 && this.Height > 1 )
			{
				Rectangle r = new Rectangle ( 0, 0, this.Width-1, this.Height-1 );
				
				if ( this._useThemes )
				{
					// The border follows the same theme choice as the gradient's right-hand color.
					Color col=_borderColor;
				
					if ( XPThemeManager.IsAppThemed )
					{
						if ( theme.IndexOf ( "Luna.msstyles" ) >= 0 )
						{
							if ( themeColor=="NormalColor" )		
								col=Color.FromArgb ( 3, 56, 147 );
							else if ( themeColor=="HomeStead" )		
								col=Color.FromArgb ( 99, 122, 68 );
							else
								col=Color.FromArgb ( 112, 111, 145 );
						}
						else if ( theme.IndexOf( "Royale.msstyles" ) >= 0 )
						{							
							col=Color.FromArgb( 112, 111, 145 );					
						}
						else
						{
							col=SystemColors.ControlDark;							
						}
					}
					else
					{
						col=SystemColors.ControlDark;		
					}
									
					e.Graphics.DrawRectangle ( new Pen( col ), r );
				}
				else
				{
					e.Graphics.DrawRectangle ( new Pen( _borderColor ), r );
				}
			}

			// Called last so the label text draws over the fill and the border.
			base.OnPaint (e);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TileLabel));
			this.imlTiles = new System.Windows.Forms.ImageList(this.components);
			// 
			// imlTiles
			// 
			this.imlTiles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlTiles.ImageSize = new System.Drawing.Size(75, 100);
			this.imlTiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTiles.ImageStream")));
			this.imlTiles.TransparentColor = System.Drawing.Color.Transparent;

		}

		[
		Category ( "Appearance" ), 
		Description ( "Select which image to tile." ),
		DefaultValue ( 0 )
		]
		public int TileImageIndex
		{
			get
			{
				return this._imageIndex;
			}
			set
			{
				// Clamps the value to 0..Count-1; with 4 images a value of 9 becomes 3. With an
				// empty list the upper clamp yields -1.
				if ( value<0 )
					value=0;

				if ( value>imlTiles.Images.Count-1 )
					value=imlTiles.Images.Count-1;
	
				this._imageIndex=value;
				this.Invalidate();
			}
		}

		[
		Category ( "Behavior" ),
		Description ( "Enable/Disable the tile image." ),
		DefaultValue ( false )
		]
		public bool TileImage
		{
			get
			{
				return this._tileImage;
			}
			set
			{
				this._tileImage=value;
				
				// Turning tiling on clears the gradient flag so the two fill modes stay exclusive.
				if ( this._tileImage )
					this._enableGradient=false;

				this.Invalidate();
			}
		}

		[
		Browsable ( false ),
		DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
		public int MaxTiles
		{
			get
			{
				// Returns the highest valid index, one less than the image count.
				return imlTiles.Images.Count-1;
			}
		}

		[
		Category ( "Appearance" ),
		Description ( "The color to display on the left/top of the control." )
		]
		public Color LeftColor
		{
			get
			{
				return _leftColor;
			}
			set
			{
				_leftColor=value;
				this.Invalidate();
			}
		}


		[
		Category ( "Appearance" ),
		Description ( "The color to display on the right/bottom of the control." )
		]
		public Color RightColor
		{
			get
			{
				return _rightColor;
			}
			set
			{
				_rightColor=value;
				this.Invalidate();
			}
		}

		[
		Category ( "Appearance" ),
		Description ( "The color to use for the border." )
		]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor=value;
				this.Invalidate();
			}
		}

		[
		Category ( "Appearance" ),
		Description ( "The direction of the gradient." ),
		DefaultValue ( LinearGradientMode.Horizontal )
		]
		public LinearGradientMode Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				_direction=value;
				this.Invalidate();
			}
		}

		[
		Category ( "Behavior" ),
		Description ( "Determines if the gradient is displayed." ),
		DefaultValue ( false )
		]
		public bool EnableGradient
		{
			get
			{
				return this._enableGradient;
			}
			set
			{
				_enableGradient=value;
				// Mirrors TileImage: turning the gradient on switches tiling off.
				if ( _enableGradient )
					_tileImage=false;

				this.Invalidate();
			}
		}			
		
		[
		Category ( "Behavior" ),
		Description ( "Determines if the color border is displayed." ),
		DefaultValue ( false )
		]
		public bool EnableColorBorder
		{
			get
			{
				return _enableColorBorder;
			}
			set
			{
				_enableColorBorder=value;
				this.Invalidate();
			}
		}

		[
		Category ( "Behavior" ),
		Description ( "Get/Set if this control uses XP themes to determine gradient colors." ),
		DefaultValue ( true ),
		]
		public bool UseThemes
		{
			get
			{
				return _useThemes;
			}
			set
			{
				// Affects only the gradient and border colors; tiling ignores it.
				_useThemes=value;
				this.Invalidate();
			}
		}
	}
}
