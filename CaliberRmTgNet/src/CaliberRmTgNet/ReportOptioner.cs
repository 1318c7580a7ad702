/*
 * Produces the XML used for report generation by exporting the root object's model to a temporary
 * file in the output folder. That file is transformed by req.xsl into a second temporary file,
 * which property.xsl turns into model.xml. Both style sheets are read from the Report folder under
 * the configured InstallDir. The constructor shares one ModelExportOptions object between this
 * class and the base, and the export uses that same object.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMLExport;
using System;
using System.Xml.Xsl;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace CaliberRmTgNet
{
	public class ReportOptioner: Elrevia.Together.GenDoc.GenDocOptioner
	{
		public override string GetModelXmlFile(ExportListener listener)
		{
			XmlPlugin ip = new XmlPlugin();
			string temp1=Elrevia.Together.GenDoc.GenDocOptioner.GetOutputFolder()+"\\"+TEMP1_XML_FILE_NAME;
			// The export runs outside the try block, so a failure here reaches the caller instead
			// of being reported in a message box.
			ip.exportModel(base.GetRootObject(),temp1,m_ExportOptions);
			  Logger.GetInstance().Debug(this,"Model exported to file "+temp1);
			string outFile = Elrevia.Together.GenDoc.GenDocOptioner.GetOutputFolder()+"\\"+OUT_XML_FILE_NAME;
	
			try
			{
				// One XslTransform is reused and each Load replaces its style sheet, so
				// property.xsl may only be loaded after the first Transform has written temp2.
				XslTransform xslTr = new XslTransform();
				XmlUrlResolver xmlResolver = new XmlUrlResolver();
				string path=Config.GetInstance().GetProperty("InstallDir","")+"\\Report\\";
				xslTr.Load(path+OutRequirementXSLTFileName);
				Logger.GetInstance().Debug(this,"xsl file "+path+"\\"+OutRequirementXSLTFileName+" loaded");
				string temp2=Elrevia.Together.GenDoc.GenDocOptioner.GetOutputFolder()+"\\"+TEMP2_XML_FILE_NAME;
		 
				xslTr.Transform(temp1,temp2,xmlResolver);
				Logger.GetInstance().Debug(this,"Model transformed to "+temp2);
				xslTr.Load(path+OutPropertyXSLTFileName);
				Logger.GetInstance().Debug(this,"xsl file "+path+"\\"+OutPropertyXSLTFileName+" loaded");
				xslTr.Transform(temp2,outFile,xmlResolver);
				Logger.GetInstance().Debug(this,"Property transformed to "+outFile);
				// The temporary files are deleted only when both passes succeed; after an
				// exception they stay in the output folder.
				File.Delete(temp1);
				 Logger.GetInstance().Debug(this,"temporery file "+temp1+" deleted");
				File.Delete(temp2);
				  Logger.GetInstance().Debug(this,"temporery file "+temp2+" deleted");
				
			}
			catch(System.Xml.Xsl.XsltCompileException e)
			{
				Logger.GetInstance().Debug(this,e.ToString());
				System.Windows.Forms.MessageBox.Show("Report cannot be generated.Some necessary file corrupted or deleted.\r\n Reinstall integration in Repair mode","CaliberRM Error",MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
			catch ( Exception e)
			{
				Logger.GetInstance().Debug(this,e.ToString());
				System.Windows.Forms.MessageBox.Show("Report cannot be generated.\r\n"+e.Message,"CaliberRM Error",MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
		
			// The model.xml path is returned whether or not the transforms succeeded, so it may
			// name a missing file or one left from an earlier run.
			return outFile;
		}
		private string TEMP1_XML_FILE_NAME = "temp1.xml";
		private string TEMP2_XML_FILE_NAME = "temp2.xml";
		private string OutRequirementXSLTFileName = "req.xsl";
		private string OutPropertyXSLTFileName="property.xsl";
		private string OUT_XML_FILE_NAME="model.xml";
		public ReportOptioner(Entity root):base(root)
		{
			m_ExportOptions=new ModelExportOptions();
			base.ExportOptions=m_ExportOptions;
		}
		private ModelExportOptions m_ExportOptions;
		public override ModelExportOptions ExportOptions
        {
            get
            {
                return m_ExportOptions;
            }

            set
            {
                m_ExportOptions=value;
            }
        }
	}
}
