/*
 * Supplies one shared 16x16 ImageList loaded from embedded resources, and maps model elements to
 * image-list indexes. The public GetImageIndex looks up the element's model bitmap, and the
 * private overload returns that bitmap's cached index or adds it, with pure green made
 * transparent. One cache table serves every list passed in.
 */
using System;
using System.Collections;
using System.Drawing.Imaging;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

internal class ElementImageProvider
{

    private Hashtable imageHashTable;
    private ImageList m_ImageList;

    public static ElementImageProvider GetInstance()
    {
        return resourceAccess;
    }

    public ImageList Images
    {
        get { return this.m_ImageList; }
    }

    public int GetImageIndex(ImageList imageList, Element element)
    {
        // Stays -1 when no model bitmap exists for the element.
        int imageIndex = -1;
        Bitmap bitmap = ResourcesAccess.ResManager.GetBitmap(element, BitmapType.MODEL);
        if (bitmap != null)
        {
            imageIndex = this.GetImageIndex(imageList, bitmap);
        }
        return imageIndex;
    }

    private int GetImageIndex(ImageList imageList, Bitmap bitmap)
    {
        // A cached bitmap returns its first index without adding to imageList again.
        if (this.imageHashTable.Contains(bitmap))
            return ((int)this.imageHashTable[bitmap]);

        bitmap.MakeTransparent(Color.FromArgb(0, 255, 0));
        imageList.Images.Add(bitmap);
        // The added image is last, so after adding to a list of 5 images, Count is 6 and the index
        // is 5.
        int i = imageList.Images.Count - 1;
        this.imageHashTable.Add(bitmap, i);

        return i;

    }

    private ElementImageProvider()
    {
        this.imageHashTable = new Hashtable();

        this.m_ImageList = new ImageList();
        this.m_ImageList.ImageSize = new Size(16, 16);
        System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(ElementImageProvider));
        this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resourceManager.GetObject("m_ImageList.ImageStream")));
        this.m_ImageList.TransparentColor = Color.Transparent;
    }

    /// <summary>
    /// Built once by the static initializer and handed out by GetInstance.
    /// </summary>
    static ElementImageProvider resourceAccess = new ElementImageProvider();
}
