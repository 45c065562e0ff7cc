/*
 * Handles the help ribbon's commands and defines the image data for schematic symbols. The ribbon
 * handlers open the release notes PDF, start support or licensing e-mails, launch sign-up and show
 * the about box. ImageInfo reads a symbol's name, image file and connection points from an XML
 * node. It loads the bitmap from embedded resources only on first access, optionally repainted as
 * a faded grey "ghosted" variant. The file also holds the form-wide logger, a shared precision
 * setting, toolbar and cost-sheet enums, and a struct that groups a component with its linked
 * substructure and drilling items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Xml;
using DevExpress.XtraBars;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.FaultHandling;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using log4net;

namespace RalnoTo.Questor.Presentation
{
  internal partial class frmSchematic : QuestorForm
  {
    private void rbnReleasenotes_ItemClick( object sender, ItemClickEventArgs e )
    {
      // open the application release notes
      AppLauncher.LaunchFileDefaultApplication("Support\\Release Notes.pdf",
        "Unable to find Release Notes.pdf file",
        "Unable to find an application to open a Portable Document Format (PDF) file", this);
    }

    private void rbnEmailsupport_ItemClick( object sender, ItemClickEventArgs e )
    {
      this.EmailSupport();
    }

    private void rbnEmaillicensing_ItemClick( object sender, ItemClickEventArgs e )
    {
      // Both license files are looked up through GetIhsmLicenseFile and attached together, so
      // support receives the license and its configuration in one mail.
      string ihsmLicense = GetIhsmLicenseFile("lservrc");
      string ihsmLicenseCfg = GetIhsmLicenseFile("lservrc.cfg");
      string[] attachments = new string[]{ihsmLicense, ihsmLicenseCfg};

      MAPI.OpenSendMailDialog( this,
        "support@software-vendor.example",
        "license support request",
        string.Empty,
        attachments );
    }

    private void rbnSignupnow_ItemClick( object sender, ItemClickEventArgs e )
    {
      UserSignUp.LaunchSignUp(this);
    }

    private void rbnHelpAbout_ItemClick( object sender, ItemClickEventArgs e )
    {
      // The using block disposes the about form once its modal dialog closes.
      using (frmAbout form = new frmAbout())
        form.ShowDialog(this);
    }

    #region Public Members
    internal class ImageInfo
    {
      private const string _cATTRIBUTE_NAME = "Name";
      private const string _cELEMENT_IMAGE_FILE = "ImageFile";
      private const string _cELEMENT_CONNECTION_POINTS = "ConnectionPoints";

      private const string _cELEMENT_CONNECTION_POINT = "ConnectionPoint";

      public readonly string Name;
      public readonly string ImageFilename;
      public Bitmap ImageBitmap
      {
        get
        {
          // if image is null then obtain the image otherwise return the image that was obtained earlier
          if (_ImageBitmap == null)
          {
            // The resource name is the default namespace plus ".gfx." plus the file name from the
            // XML, so ImageFilename must match an embedded resource under the gfx folder.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = _cDEFAULT_NAMESPACE;

            _ImageBitmap = GetEmbeddedResourceBitmap(assembly, resourceName + ".gfx." + ImageFilename);

            // Ghosting runs only when the bitmap is first loaded, so the cached bitmap keeps the
            // greyed pixels and later reads do not grey it again.
            if ( _ghosted )
            {
              using ( Graphics gfx = Graphics.FromImage(_ImageBitmap) )
              {
                // The first three rows give each output channel 0.3 red, 0.59 green and 0.11 blue,
                // which is the standard luminance weighting and turns the image grey. The last row
                // adds 0.5 to every colour channel and takes 0.13 off alpha, so the grey is
                // lighter and slightly see-through.
                float[][] colorMatrixElements = {
                                                  new float[]{0.3f, 0.3f, 0.3f, 0, 0},
                                                  new float[]{0.59f, 0.59f, 0.59f, 0, 0},
                                                  new float[]{0.11f, 0.11f, 0.11f, 0, 0},
                                                  new float[]{0,  0,  0,  1, 0},
                                                  new float[]{0.5f, 0.5f, 0.5f, -.13f, 1}};

                ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);

                ImageAttributes imgAttr = new ImageAttributes();
                imgAttr.SetColorMatrix(colorMatrix);

                gfx.DrawImage(_ImageBitmap, new Rectangle(0,0,_ImageBitmap.Width,_ImageBitmap.Height), 0,0,_ImageBitmap.Width,_ImageBitmap.Height, 
                  GraphicsUnit.Pixel, imgAttr);
              }
            }
          }
          return _ImageBitmap;
        }
      }
      private Bitmap _ImageBitmap;
      private bool _ghosted;
      public readonly ArrayList ConnectionPointList;

      public ImageInfo( XmlNode xmlNode, bool ghosted )
      {
        _ghosted = ghosted;

        // GetNamedItem returns null for a missing attribute, so a node without Name fails here,
        // and the ImageFile element is required in the same way.
        Name = xmlNode.Attributes.GetNamedItem( _cATTRIBUTE_NAME ).Value;
        // The suffix keeps the ghosted and normal entries for one image apart, e.g. "Pump" becomes
        // "Pump_GHOSTED".
        if ( _ghosted )
          Name += "_GHOSTED";

        ImageFilename = xmlNode.SelectSingleNode( _cELEMENT_IMAGE_FILE ).InnerText;
        _ImageBitmap = null;

        ConnectionPointList = new ArrayList();
        // Only ConnectionPoint elements inside a ConnectionPoints child are read. When there are
        // none, the list stays empty.
        foreach ( XmlNode node in xmlNode.SelectNodes( _cELEMENT_CONNECTION_POINTS + "/" + _cELEMENT_CONNECTION_POINT ) )
        {
          ImageInfoConnectionPoint imageInfoConnectionPoint = new ImageInfoConnectionPoint( node );
          ConnectionPointList.Add( imageInfoConnectionPoint );
        }
      }
    }
    /// <summary>
    /// As a struct, each connection point is boxed when it is added to the untyped ArrayList.
    /// </summary>
    private struct ImageInfoConnectionPoint
    {
      private const string _cATTRIBUTE_TYPE = "Type";
      private const string _cELEMENT_NAME = "Name";
      private const string _cELEMENT_OFFSET = "Offset";

      private const string _cATTRIBUTE_X = "X";
      private const string _cATTRIBUTE_Y = "Y";

      public readonly string Type;
      public readonly string Name;
      public readonly Size Offset;

      public ImageInfoConnectionPoint(XmlNode xmlNode)
      {
        Type = xmlNode.Attributes.GetNamedItem(_cATTRIBUTE_TYPE).Value;
        Name = xmlNode.SelectSingleNode(_cELEMENT_NAME).InnerText;

        XmlNode xmlNodeOffset = xmlNode.SelectSingleNode(_cELEMENT_OFFSET);
        // Parsing with the invariant culture reads the offsets the same way on every locale. A
        // value that is not an integer throws FormatException.
        int x = Int32.Parse(xmlNodeOffset.Attributes.GetNamedItem(_cATTRIBUTE_X).Value, CultureInfo.InvariantCulture);
        int y = Int32.Parse(xmlNodeOffset.Attributes.GetNamedItem(_cATTRIBUTE_Y).Value, CultureInfo.InvariantCulture);
        Offset = new Size(x,y);
      }
    }
    #endregion Public Members

    #region Private Fields

    #region Static Fields
    private static readonly ILog log = LogManager.GetLogger( typeof( frmSchematic ) );
    private static readonly QPrecision _linkLabelLengthPrecision = new QPrecision( QPrecisionType.Decimals, 3 );
    #endregion Static Fields

    #endregion Private Fields

    #region Component Structure

    private enum ComponentToolBar
    {
      Offshore = 0,
      Onshore = 1,
      LNGRegasOnshore = 2,
      LngLiquefactionOnshore = 3
    }

    private enum CostSheetType
    {
      None = 0,
      ComponentCost = 84,
      DecommissioningCost = 162
    }

    /// <summary>
    /// The drilling entries are held in an untyped ArrayList, so their element type is not enforced
    /// here.
    /// </summary>
    private struct GUIBlock
    {
      public QFieldDevComponent MainComponent;
      public QFieldDevComponent LinkedSubstructure;
      public ArrayList LinkedDrilling;
    }

    #endregion Component Structure
  }
}
