using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.gate
{
    
    /// <summary>
    /// Placeholder item that holds only a size and an adjust flag, and its main property is always
    /// null.
    /// </summary>
    public class Item
    {
        // Data member for the height of Item object
        private int height;
        // Data member for the width of Item object
        private int width;
        /// <summary>
        /// Written by setToAdjust but never read in this class.
        /// </summary>
        private Boolean toAdjust;

        // Constructor
        public Item(int w, int h)
        {
            // set height and width in Item object
            width = w;
            height = h;
        }

        // Return the main property of Item object to the client
        public virtual Object getMainProperty()
        {
            Object obj = null;
            return obj;
        }

        // Return width of Item object
        public virtual int w()
        {
            int i = width;
            return i;
        }

        // Return height of Item object
        public virtual int h()
        {
            int i = height;
            return i;
        }

        // Set height and width of Item object
        public virtual void justResize(int h, int w)
        {
            width = w;
            height = h;
        }

        // Indicate whether to set flag in Item object or not 
        public virtual void setToAdjust(Boolean b)
        {
            toAdjust = b;
        }

        public new virtual Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            Object obj = base.MemberwiseClone();
            return obj;
        }

        public override String ToString()
        {
            String s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return s;
        }
    }
}
