/*
 * Reports JDBC Statement.execute* calls whose single argument is a string concatenation with a
 * where, values or set keyword before its first non-literal part. A call inside a loop gets
 * AuditJDBC.1 at once. Any other call is filed in queryMap under its query text, with each
 * non-literal part replaced by '?'. analyzeModel then reports every text seen more than once and
 * links later positions to the first message. queryMap persists across visits, so analyzeModel
 * sees only calls visited before it runs.
 */
using System;
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Look for methods that execute the same query repeatedly.
	/// We define two queries the same if the string 
	/// passed into the method from a previous method call,
	/// i.e. the query string is the same without values being substituted
	/// via prepareStatement() and setInt(), etc methods.
	/// </summary>
	public class JDBC : AuditRuleImpl
	{
		private const int AST_OP_PLUS = 118;
		private const int AST_LITERAL_STRING = 200;

		public JDBC() : base(6)
		{
			queryMap = new HashMap();
		}

		public override void analyzeModel(AptModel model)
		{
			Iterator queries = queryMap.values().iterator();
			while (queries.hasNext())
			{
				ArrayList models = (ArrayList) queries.next();
				int numModels = models.size();
				if (numModels > 1)
				{
					// The first position carries the main message, and the others are attached to
					// it.
					IAuditMessage mainMessage = this.message((AptPosition) models.get(0), "AuditJDBC.2", null);

					for (int i = 1; i < numModels; i++)
					{
						this.message(mainMessage, (AptPosition) models.get(i), "AuditJDBC.2", null);
					}
				}
			}
		}

		/// <summary>
		/// Flattens a concatenation tree from left to right. Literals are appended as they are, and
		/// any other operand becomes one '?'. For example, "select * from t where id=" + id yields
		/// "select * from t where id=?".
		/// </summary>
		private static void getQueryString(AptExpression expr, java.lang.StringBuffer buf)
		{
			if (expr.getKind() == AST_OP_PLUS)
			{
				AptBinaryExpression binExpr = (AptBinaryExpression) expr;
				getQueryString(binExpr.getLeftOperand(), buf);
				getQueryString(binExpr.getRightOperand(), buf);

				return;
			}

			if (expr.getKind() == AST_LITERAL_STRING)
			{
				buf.append(((AptLiteralExpression) expr).getStringValue());
				return;
			}

			buf.append('?');
		}

		public override void visitMethodCallExpression(AptMethodCallExpression call)
		{
			AptMethod method = call.getMethod();

			if (method != null)
			{
				string qualName = method.getQualifiedName();
				if (qualName != null && qualName.StartsWith("java.sql.Statement.execute", StringComparison.Ordinal))
				{
					AptExpression[] args = call.getArguments();
					if (args.Length == 1)
					{
						AptExpression textQuery = args[0];
						// A single literal or a single variable argument is never checked.
						if (textQuery.getKind() == AST_OP_PLUS)
						{
							java.lang.StringBuffer buf = new java.lang.StringBuffer();
							getQueryString(textQuery, buf);
							string query = buf.ToString();

							int qLoc = query.IndexOf('?');
							// qLoc > 0 requires at least one literal character before the first
							// non-literal part.
							if (qLoc > 0)
							{
								// make sure we've got a real static query
								int where = query.IndexOf("where", StringComparison.OrdinalIgnoreCase);
								// Returns unless one of the three keywords occurs before the first
								// '?'. For example, "select " + col + " from t" is skipped.
								if (where < 0 || where >= qLoc)
								{
									int values = query.IndexOf("values", StringComparison.OrdinalIgnoreCase);
									if (values < 0 || values >= qLoc)
									{
										int set = query.IndexOf("set", StringComparison.OrdinalIgnoreCase);
										if (set < 0 || set >= qLoc)
										{
											return;
										}
									}
								}

								AptObject parent = call;
								while ((parent = parent.getParent()) != null)
								{
									if (parent is AptLoopStatement)
									{
										// Calls inside a loop are reported here and never added to
										// queryMap.
										message(call, "AuditJDBC.1", null);
										return;
									}
								}

								// Keys are the exact rebuilt text, so queries that differ only in
								// spacing are counted apart.
								ArrayList queryModels = (ArrayList) queryMap.get(query);
								if (queryModels == null)
									queryMap.put(query, queryModels = new ArrayList());

								queryModels.add(call.getPosition());
							}
						}
					}
				}
			}
		}

		private HashMap queryMap;
	}
}
