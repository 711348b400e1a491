/*
 * Holds one element's state as public mutable fields with no logic of their own; only the
 * selection list is initialized, so each new instance starts with an empty list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ColorPickerUi
{
    internal class ElementState
    {
        public bool IsVisible;
        public Rectangle Bounds;
        public int Index;
        public float ScaleX;
        public float ScaleY;
        public int Depth;
        public float OffsetX;
        public float OffsetY;
        public float Top;
        public int Count;
        public List<int> Selected = new List<int>();
    }
}
