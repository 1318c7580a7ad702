/*
 * Resolves every relative URI against the base given to the constructor and ignores the base that
 * the caller of ResolveUri passes in.
 */
using System;
using System.Xml;

namespace Elrevia.Together.GenDoc.Xml
{
	public class CustomXmlResolver : XmlUrlResolver
	{
		public CustomXmlResolver(Uri uriParam)
		{
			BaseURI = uriParam; 
		}
		
		public override Uri ResolveUri(Uri baseUri, string relativeUri)
		{
			return base.ResolveUri(BaseURI, relativeUri);
		}

		private Uri BaseURI
		{
			get
			{
				return baseUri;
			}
			set
			{
				baseUri = value;
			}
		}

		private Uri baseUri;
	}
}
