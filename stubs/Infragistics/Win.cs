// Stand-in for Infragistics.Win (not served): the UI element, draw parameters, pen cache and colour tables the 003 fragment draws with.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// An object that shows a key tip.
    /// </summary>
    public interface IKeyTipProvider
    {
        string KeyTip { get; }
    }

    /// <summary>
    /// A rectangle of a control's surface that draws itself: back colour, then background image, then borders.
    /// </summary>
    public abstract class UIElement
    {
        protected UIElement(UIElement parent)
        {
            this.Parent = parent;
        }

        public UIElement Parent { get; private set; }

        public Rectangle Rect { get; set; }

        /// <summary>
        /// The control element this element belongs to (itself, or the nearest one above it).
        /// </summary>
        public ControlUIElementBase ControlElement
        {
            get
            {
                for (UIElement element = this; element != null; element = element.Parent)
                {
                    ControlUIElementBase controlElement = element as ControlUIElementBase;
                    if (controlElement != null)
                        return controlElement;
                }
                return null;
            }
        }

        /// <summary>
        /// The nearest element above this one of the given type, or null.
        /// </summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement element = this.Parent; element != null; element = element.Parent)
            {
                if (type.IsInstanceOfType(element))
                    return element;
            }
            return null;
        }

        public void Draw(Graphics graphics)
        {
            using (DrawCache drawCache = new DrawCache())
            {
                UIElementDrawParams drawParams = new UIElementDrawParams(graphics, this.ControlElement, drawCache);
                this.DrawBackColor(ref drawParams);
                this.DrawImageBackground(ref drawParams);
                this.DrawBorders(ref drawParams);
            }
        }

        protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
        {
        }
    }

    /// <summary>
    /// The element at the root of a control's elements; it knows the control (or component) it draws for.
    /// </summary>
    public class ControlUIElementBase : UIElement
    {
        public ControlUIElementBase(object ultraControl) : base(null)
        {
            this.UltraControl = ultraControl;
        }

        public object UltraControl { get; private set; }
    }

    /// <summary>
    /// What an element draws with during one Draw call.
    /// </summary>
    public struct UIElementDrawParams
    {
        private readonly DrawCache drawCache;

        public UIElementDrawParams(Graphics graphics, ControlUIElementBase controlElement, DrawCache drawCache)
        {
            this.Graphics = graphics;
            this.ControlElement = controlElement;
            this.drawCache = drawCache;
        }

        public Graphics Graphics { get; private set; }

        public ControlUIElementBase ControlElement { get; private set; }

        /// <summary>
        /// A pen from the draw cache; the cache disposes it, the caller must not.
        /// </summary>
        public Pen GetPen(DrawCache.PenType penType, Color color)
        {
            return this.drawCache.GetPen(penType, color);
        }
    }

    /// <summary>
    /// Pens kept for one Draw call, one per pen type and colour.
    /// </summary>
    public sealed class DrawCache : IDisposable
    {
        public enum PenType
        {
            ButtonShadowDark,
            ButtonHighLight,
        }

        private readonly Dictionary<KeyValuePair<PenType, Color>, Pen> pens = new Dictionary<KeyValuePair<PenType, Color>, Pen>();

        public Pen GetPen(PenType penType, Color color)
        {
            KeyValuePair<PenType, Color> key = new KeyValuePair<PenType, Color>(penType, color);
            Pen pen;
            if (!this.pens.TryGetValue(key, out pen))
                this.pens[key] = pen = new Pen(color);
            return pen;
        }

        public void Dispose()
        {
            foreach (Pen pen in this.pens.Values)
                pen.Dispose();
            this.pens.Clear();
        }
    }

    public static class Utilities
    {
        /// <summary>
        /// A new pen; the caller disposes it.
        /// </summary>
        public static Pen CreatePen(Color color)
        {
            return new Pen(color);
        }
    }

    /// <summary>
    /// Colours of the Microsoft-like styles.
    /// </summary>
    public class MicrosoftColorTable
    {
        public MicrosoftColorTable(Color separatorDark, Color separatorLight)
        {
            this.SeparatorDark = separatorDark;
            this.SeparatorLight = separatorLight;
        }

        public Color SeparatorDark { get; set; }

        public Color SeparatorLight { get; set; }
    }

    public static class Office2010ColorTable
    {
        public static readonly MicrosoftColorTable Colors = new MicrosoftColorTable(Color.FromArgb(160, 160, 160), Color.FromArgb(250, 250, 250));
    }

    public static class Office2013ColorTable
    {
        public static readonly MicrosoftColorTable Colors = new MicrosoftColorTable(Color.FromArgb(212, 212, 212), Color.White);
    }
}

namespace Infragistics.Win.Printing
{
    // The 003 fragment names this namespace in a using line only.
    internal static class NamespaceMarker
    {
    }
}
