using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
///   Een sterk beschreven resourceklasse waarmee naar tekenreeksen met selecties kan worden gezocht, enz. 
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources
{

    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal ImageResources()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals((object)resourceManager, (object)null))
        {
            ResourceManager manager = new ResourceManager(StringResources.GetString(-1142233033), typeof(ImageResources).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap01()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142233070), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap02()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232597), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap03()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232639), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap04()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232615), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap05()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232655), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap06()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232696), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap07()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232734), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap08()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232705), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap09()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232748), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap10()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232799), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap11()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232827), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap12()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232814), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap13()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232332), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap14()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232383), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap15()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232414), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap16()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232391), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap17()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232418), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap18()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232451), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap19()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232502), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap20()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232543), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap21()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232517), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap22()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232552), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap23()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232078), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap24()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232118), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap25()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232138), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap26()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232184), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap27()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232222), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap28()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232250), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap29()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232227), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap30()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232272), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap31()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142232305), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap32()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142231834), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap33()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142231811), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap34()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142231852), resourceCulture);
        return ((Bitmap)(obj));
    }

    /// <summary>
    ///   Haalt een bitmap naar zoekresultaten op.
    /// </summary>
    internal static Bitmap GetBitmap35()
    {
        object obj = GetResourceManager().GetObject(StringResources.GetString(-1142231897), resourceCulture);
        return ((Bitmap)(obj));
    }
}
