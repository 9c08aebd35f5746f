// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The widths of the four borders of an element.
	/// </summary>
	public struct UIElementBorderWidths
	{
		/// <summary>Left border width.</summary>
		public int Left;
		/// <summary>Top border width.</summary>
		public int Top;
		/// <summary>Right border width.</summary>
		public int Right;
		/// <summary>Bottom border width.</summary>
		public int Bottom;
	}

	/// <summary>
	/// Drawing helpers.
	/// </summary>
	public class DrawUtility
	{
		private DrawUtility()
		{
		}

		/// <summary>
		/// Returns the width of each border side that a border style draws.
		/// </summary>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle borderStyle, Border3DSide sides )
		{
			int width = BorderWidth( borderStyle );
			UIElementBorderWidths widths = new UIElementBorderWidths();
			widths.Left = 0 != ( sides & Border3DSide.Left ) ? width : 0;
			widths.Top = 0 != ( sides & Border3DSide.Top ) ? width : 0;
			widths.Right = 0 != ( sides & Border3DSide.Right ) ? width : 0;
			widths.Bottom = 0 != ( sides & Border3DSide.Bottom ) ? width : 0;
			return widths;
		}

		private static int BorderWidth( UIElementBorderStyle borderStyle )
		{
			switch ( borderStyle )
			{
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
					return 1;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RaisedSoft:
				case UIElementBorderStyle.Etched:
					return 2;
				default:
					return 0;
			}
		}
	}

	/// <summary>
	/// Pens cached for one drawing pass.
	/// </summary>
	public class DrawCache : IDisposable
	{
		/// <summary>
		/// The shades a pen is made in from a base colour.
		/// </summary>
		public enum PenType
		{
			/// <summary>The colour itself.</summary>
			Solid,
			/// <summary>The dark shade a sunken line uses.</summary>
			Inset,
			/// <summary>The light shade a raised line uses.</summary>
			Raised,
			/// <summary>A light shade.</summary>
			ControlLight,
			/// <summary>The colour itself.</summary>
			Control,
			/// <summary>A dark shade.</summary>
			ControlDark,
			/// <summary>A darker shade.</summary>
			ControlDarkDark,
			/// <summary>A darker shade of a non system colour.</summary>
			DarkShadow,
		}

		private Hashtable pens = new Hashtable();

		internal Pen GetPen( PenType penType, Color color )
		{
			Color shade = Shade( penType, color );
			Pen pen = (Pen)this.pens[ shade ];
			if ( null == pen )
			{
				pen = new Pen( shade );
				this.pens[ shade ] = pen;
			}

			return pen;
		}

		internal static Color Shade( PenType penType, Color color )
		{
			switch ( penType )
			{
				case PenType.Raised:
				case PenType.ControlLight:
					return ControlPaint.LightLight( color );
				case PenType.Inset:
				case PenType.ControlDark:
					return ControlPaint.Dark( color );
				case PenType.ControlDarkDark:
				case PenType.DarkShadow:
					return ControlPaint.DarkDark( color );
				default:
					return color;
			}
		}

		/// <summary>
		/// Disposes the cached pens.
		/// </summary>
		public void Dispose()
		{
			foreach ( Pen pen in this.pens.Values )
				pen.Dispose();

			this.pens.Clear();
		}
	}

	/// <summary>
	/// What an element draws with: the graphics, its resolved appearance and the area to repaint.
	/// </summary>
	public struct UIElementDrawParams
	{
		private Graphics graphics;
		private AppearanceData appearanceData;
		private Rectangle invalidRect;
		private DrawCache drawCache;

		/// <summary>
		/// Creates the draw parameters of one element.
		/// </summary>
		public UIElementDrawParams( Graphics graphics, AppearanceData appearanceData, Rectangle invalidRect, DrawCache drawCache )
		{
			this.graphics = graphics;
			this.appearanceData = appearanceData;
			this.invalidRect = invalidRect;
			this.drawCache = drawCache;
		}

		/// <summary>The graphics to draw on.</summary>
		public Graphics Graphics { get { return this.graphics; } }

		/// <summary>The element's resolved appearance.</summary>
		public AppearanceData AppearanceData { get { return this.appearanceData; } }

		/// <summary>The area being repainted.</summary>
		public Rectangle InvalidRect { get { return this.invalidRect; } }

		/// <summary>
		/// Returns a cached pen of the shade of the colour.
		/// </summary>
		public Pen GetPen( DrawCache.PenType penType, Color color )
		{
			return this.drawCache.GetPen( penType, color );
		}

		/// <summary>
		/// Draws borders in the appearance's colours.
		/// </summary>
		public void DrawBorders( UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect )
		{
			this.DrawBorders( borderStyle, sides, this.appearanceData.BorderColor, this.appearanceData.BorderColor3DBase, rect, this.invalidRect );
		}

		/// <summary>
		/// Draws borders of the style on the sides of the rectangle; empty colours fall back to system colours.
		/// </summary>
		public void DrawBorders( UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Color borderColor3DBase, Rectangle rect, Rectangle invalidRect )
		{
			if ( borderColor.IsEmpty )
				borderColor = SystemColors.ControlDark;
			if ( borderColor3DBase.IsEmpty )
				borderColor3DBase = SystemColors.Control;

			Color light = DrawCache.Shade( DrawCache.PenType.ControlLight, borderColor3DBase );
			Color dark = DrawCache.Shade( DrawCache.PenType.ControlDark, borderColor3DBase );
			Color darkDark = DrawCache.Shade( DrawCache.PenType.ControlDarkDark, borderColor3DBase );

			switch ( borderStyle )
			{
				case UIElementBorderStyle.Solid:
					this.DrawFrame( rect, sides, borderColor, borderColor, DashStyle.Solid );
					break;
				case UIElementBorderStyle.Dotted:
					this.DrawFrame( rect, sides, borderColor, borderColor, DashStyle.Dot );
					break;
				case UIElementBorderStyle.Dashed:
					this.DrawFrame( rect, sides, borderColor, borderColor, DashStyle.Dash );
					break;
				case UIElementBorderStyle.Inset:
					this.DrawFrame( rect, sides, dark, light, DashStyle.Solid );
					this.DrawFrame( Deflate( rect, sides ), sides, darkDark, borderColor3DBase, DashStyle.Solid );
					break;
				case UIElementBorderStyle.InsetSoft:
					this.DrawFrame( rect, sides, dark, light, DashStyle.Solid );
					this.DrawFrame( Deflate( rect, sides ), sides, borderColor3DBase, borderColor3DBase, DashStyle.Solid );
					break;
				case UIElementBorderStyle.Raised:
					this.DrawFrame( rect, sides, borderColor3DBase, darkDark, DashStyle.Solid );
					this.DrawFrame( Deflate( rect, sides ), sides, light, dark, DashStyle.Solid );
					break;
				case UIElementBorderStyle.RaisedSoft:
					this.DrawFrame( rect, sides, light, dark, DashStyle.Solid );
					this.DrawFrame( Deflate( rect, sides ), sides, borderColor3DBase, borderColor3DBase, DashStyle.Solid );
					break;
				case UIElementBorderStyle.Etched:
					this.DrawFrame( rect, sides, dark, light, DashStyle.Solid );
					this.DrawFrame( Deflate( rect, sides ), sides, light, dark, DashStyle.Solid );
					break;
			}
		}

		private static Rectangle Deflate( Rectangle rect, Border3DSide sides )
		{
			UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( UIElementBorderStyle.Solid, sides );
			return new Rectangle( rect.X + widths.Left, rect.Y + widths.Top,
				rect.Width - widths.Left - widths.Right, rect.Height - widths.Top - widths.Bottom );
		}

		private void DrawFrame( Rectangle rect, Border3DSide sides, Color leftTop, Color rightBottom, DashStyle dashStyle )
		{
			using ( Pen leftTopPen = new Pen( leftTop ) )
			using ( Pen rightBottomPen = new Pen( rightBottom ) )
			{
				leftTopPen.DashStyle = dashStyle;
				rightBottomPen.DashStyle = dashStyle;
				int right = rect.Right - 1;
				int bottom = rect.Bottom - 1;

				if ( 0 != ( sides & Border3DSide.Left ) )
					this.graphics.DrawLine( leftTopPen, rect.Left, rect.Top, rect.Left, bottom );
				if ( 0 != ( sides & Border3DSide.Top ) )
					this.graphics.DrawLine( leftTopPen, rect.Left, rect.Top, right, rect.Top );
				if ( 0 != ( sides & Border3DSide.Right ) )
					this.graphics.DrawLine( rightBottomPen, right, rect.Top, right, bottom );
				if ( 0 != ( sides & Border3DSide.Bottom ) )
					this.graphics.DrawLine( rightBottomPen, rect.Left, bottom, right, bottom );
			}
		}
	}
}
