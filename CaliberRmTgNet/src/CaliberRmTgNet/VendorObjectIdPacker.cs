/*
 * Builds and parses the vendor object id strings that tie model elements to requirement traces.
 * WwPack, which Pack forwards to, writes a readable "metaclass: name in project //" prefix. The
 * prefix is followed by seven colon-separated fields: model id "04", tool name, project, element
 * name, icon id, unique id and requirement id. ParseTraceString reads that layout back into a
 * TraceData and returns the default TraceData when anything doesn't fit. TgPack builds a shorter
 * form that uses the solution file name.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace CaliberRmTgNet
{
	/// <summary>
	/// pack/unpack a VendorObjectId string
	/// </summary>
	public class VendorObjectIdPacker
	{
		#region methods
		/// <summary>
		/// pack a VendorObjectId string from an element and a requirement id
		/// </summary>
		public static string Pack(
			Elrevia.Together.OpenAPI3.Model.Elements.Element Elem,
			RequirementId ReqId)
		{
			return WwPack(Elem,ReqId);
		}

		public static string WwPack(
			Elrevia.Together.OpenAPI3.Model.Elements.Element Elem,
			RequirementId ReqId)
		{
			// A reference is swapped for the entity it points to, so the id describes the target
			// element.
			if (Elem is Elrevia.Together.OpenAPI3.Model.Elements.Reference)
				Elem = ((Elrevia.Together.OpenAPI3.Model.Elements.Reference)Elem).getEntity();

			// prepare the builder we'll be using
			System.Text.StringBuilder res = new System.Text.StringBuilder();

			// In the readable prefix only '/' is escaped with backslash, since ParseTraceString
			// splits at the first unescaped '/'.
			res.Append(UriEscaper.EscapeWithChar(
				((PropertyMap)Elem).getPropertyValue("$metaclass"),"/", '\\'));
			res.Append(": ");

			res.Append(UriEscaper.EscapeWithChar(
				((PropertyMap)Elem).getPropertyValue("$name"),"/",'\\'));
			res.Append(" in ");
			string projname = ModelUtils.GetIdeProjectName(ModelUtils.GetProjectName(Elem));
			res.Append(UriEscaper.EscapeWithChar(projname,"/",'\\'));
			// Together with the next append this writes "//". The first '/' ends the prefix for
			// the parser, and the second becomes the leading character of the first field.
			res.Append(" /");
			// this is from now on the comment string so it's "//"
			res.Append("/");

			// In the field part only ':' is escaped, because ParseTraceString splits the fields on
			// it.
			res.Append(UriEscaper.EscapeWithChar("04",":",'\\'));
			res.Append(":");
			res.Append(UriEscaper.EscapeWithChar("TogetherVS.NET", ":", '\\'));
			res.Append(":");
			res.Append(UriEscaper.EscapeWithChar(projname,":",'\\'));
			res.Append(":");
			res.Append(UriEscaper.EscapeWithChar(((PropertyMap)Elem).getPropertyValue("$name"),":",'\\'));
			res.Append(":");
			string icon = MetaclassIconResolver.GetInstance().ResolveIcon(Elem);
			res.Append(UriEscaper.EscapeWithChar(icon, ":", '\\'));
			res.Append(":");
			string encoding = Elem.getUniqueName().getUin();
			res.Append(UriEscaper.EscapeWithChar(encoding, ":", '\\'));
			res.Append(":");
			// The requirement id is the last field and is appended without escaping.
			res.Append(ReqId.Id);
			return res.ToString();
		}

		/// <summary>
		/// pack a short VendorObjectId string from metaclass, name, solution file and Uin
		/// </summary>
		public static string TgPack(
			Elrevia.Together.OpenAPI3.Model.Elements.Element Elem)
		{
			string packed = ((PropertyMap)Elem).getPropertyValue("$metaclass") + ": ";
			packed += ((PropertyMap)Elem).getPropertyValue("$name") + " in ";
			// Unlike WwPack, this form uses the solution's file name from the DTE service and ends
			// with "//[uin> " rather than colon-separated fields.
			string projFile = System.IO.Path.GetFileName(((EnvDTE._Solution)DteService.Instance().Dte().Solution).FullName);
			packed += projFile;
			packed += " //[" + Elem.getUniqueName().getUin() +
				">" + " ";
			return packed;
		}

		public static TraceData ParseTraceString(string TraceString)
		{
			if (null == TraceString)
				return new TraceData();

			// Splits into at most two parts at the first '/' not escaped by backslash. The second
			// part keeps the other '/' of "//", which is stripped below.
			string[] comps = UriEscaper.SplitEscaped(TraceString,'/','\\',2);
			if (2 != comps.Length)
				return new TraceData();

			// look for the "//" part now
			string tail = comps[1];
			string[] comps2 = UriEscaper.SplitEscaped(tail,':','\\',-1);
			if (0 == comps2.Length)
				return new TraceData();

			// the first comp starts with '/', and need to remove the leading '/' char
			string modelId = comps2[0];
			if (0 != modelId.Length)
				modelId = modelId.Substring(1);

			// Accepts only model id "04" with exactly seven fields, the layout WwPack writes. For
			// example, tail "/04:TogetherVS.NET:P:N:I:U:42" gives tool TogetherVS.NET, project P,
			// name N, icon I, Uin U and ReqId 42.
			if (!modelId.Equals("04") || 7 != comps2.Length)
				return new TraceData();

			// create result
			string tool = UriEscaper.EscapeChar(comps2[1],'\\');
			string project = UriEscaper.EscapeChar(comps2[2],'\\');
			string name = UriEscaper.EscapeChar(comps2[3],'\\');
			string icon = UriEscaper.EscapeChar(comps2[4],'\\');
			string uin = UriEscaper.EscapeChar(comps2[5],'\\');
			string reqid = UriEscaper.EscapeChar(comps2[6],'\\');
			// The model id becomes Version. Uin and ReqId have no field of their own, so they are
			// stored as properties.
			TraceData res = new TraceData(modelId,tool,project,name,icon);
			res.SetProperty("Uin",uin);
			res.SetProperty("ReqId",reqid);
			return res;
		}
		#endregion
	}
}
