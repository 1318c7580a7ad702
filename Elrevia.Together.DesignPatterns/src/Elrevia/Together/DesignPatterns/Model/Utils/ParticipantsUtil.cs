/*
 * Reads the participants of a pattern from its child entities whose $metaclass is "Pattern Link",
 * taking each link's @supplierRole as the role and its destination as the participant. The three
 * methods walk the children the same way and differ only in filtering and output. The results are
 * display lines for every role, a comma-joined list of qualified names for one role, or the
 * destination elements themselves.
 */
using System;
using System.Collections;
using System.Text;
using Elrevia.Together.DesignPatterns.Model.ViewMaps;
using Elrevia.Together.OpenAPI3.Code.Enums;
using Elrevia.Together.OpenAPI3.Code.Extensions;
using Elrevia.Together.OpenAPI3.Code.Members;
using Elrevia.Together.OpenAPI3.Code.Extensions.ExtendedCodeMember;
using Elrevia.Together.OpenAPI3.Code.Extensions.ExtendedPackageMember;
using Elrevia.Together.OpenAPI3.Code;
using Elrevia.Together.OpenAPI3.Code.Enums.Visibilities;
using Elrevia.Together.OpenAPI3.Code.Operations;
using Elrevia.Together.OpenAPI3.Code.Parameters;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Properties;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Factories;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.ConsistencyChecks;
using Elrevia.Together.OpenAPI3.Model.CascadeDelete;
using Elrevia.Together.OpenAPI3.Model.Navigation;
using Elrevia.Together.OpenAPI3.Model.Constraints;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.DesignPatterns.Model;

namespace Elrevia.Together.DesignPatterns.Model.Utils {

	public class ParticipantsUtil {

		/// <summary>
		/// Produces one "role: name" line per pattern link, separated by CRLF, with leading
		/// underscores removed from the role; a link without a destination still yields "role: ".
		/// Example: roles "_Subject" and "Observer" give "Subject: A" and "Observer: B" on two
		/// lines.
		/// </summary>
		public static string getParticipants(Entity entity) {
			StringBuilder sb = new StringBuilder();

			EntityEnumeration links = entity.childEntities();

			while (links.hasMoreElements()) {

				Entity link = links.next();

				if ("Pattern Link".Equals(link.getPropertyValue("$metaclass"))) {
					if (sb.Length > 0) {
						sb.Append("\r\n");
					}
					sb.Append(StringUtils.removeLeadingUnderscore(link.getPropertyValue("@supplierRole")));
					sb.Append(':');
					sb.Append(' ');


					Element destination = ((Link) link).Destination;
					
					if (destination != null) {
						sb.Append(destination.getPropertyValue("$name"));
					}

				}

			}
			return sb.ToString();
		}

		public static string getParticipants(Entity entity, string role) {
			StringBuilder sb = new StringBuilder();

			EntityEnumeration links = entity.childEntities();

			while (links.hasMoreElements()) {

				Entity link = links.next();

				// The role is compared exactly against the stored value, so leading underscores
				// are not stripped here.
				if ("Pattern Link".Equals(link.getPropertyValue("$metaclass")) &&
				    role.Equals(link.getPropertyValue("@supplierRole"))) {
					// The comma is written before the destination check, so a link without a
					// destination leaves an empty entry between commas.
					if (sb.Length > 0) {
						sb.Append(",");
					}

					Element destination = ((Link) link).Destination;
					
					if (destination != null) {
						// A non-empty Namespace qualifies the name, as in "Shop.Cart"; otherwise
						// the bare name is used.
						String pkg = destination.getPropertyValue("Namespace");
						if (pkg != null && pkg.Length > 0) {
							sb.Append(pkg);
							sb.Append('.');
						}
						sb.Append(destination.getPropertyValue("$name"));
					}

				}

			}
			return sb.ToString();
		}

		public static Entity[] getParticipantsEntities(Entity entity, string role) {
			ArrayList al = new ArrayList();

			EntityEnumeration links = entity.childEntities();

			while (links.hasMoreElements()) {

				Entity link = links.next();

				if ("Pattern Link".Equals(link.getPropertyValue("$metaclass")) &&
				    role.Equals(link.getPropertyValue("@supplierRole"))) {
					
					Element destination = ((Link) link).Destination;
					
					if (destination != null) {
						al.Add(destination);
					}

				}

			}

			// Returns an empty array when no link matches.
			Entity[] result = new Entity[al.Count];
			al.CopyTo(result, 0);
			return result;
		}
	}
}
