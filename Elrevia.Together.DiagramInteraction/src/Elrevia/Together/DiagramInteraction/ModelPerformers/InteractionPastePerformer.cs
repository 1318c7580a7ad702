/*
 * Pastes sequence-diagram content by letting the base performer copy the selected elements, then
 * rebuilding the messages between the copied lifelines. Copy gathers every message under each
 * selected "Object", sorts them and hands each to processLink, which creates the new message and
 * recurses through processBlockChilds into nested messages and conditional blocks. The clipboard
 * buffer is the shared state: it maps each original id to its copy's id, so later steps attach to
 * copies where they exist and fall back to originals otherwise. Branch anchors are collected
 * during the walk and applied only after all messages exist.
 */
namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
	using System;
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.OpenAPI3.Model.Extension;
	using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
	using Elrevia.Together.ModelBasics.BasicPerformers;
	using Elrevia.Together.DiagramInteraction.Util;
	using Elrevia.Together.OpenAPI3.Model.Utils;

	public class InteractionPastePerformer : PastePerformer
	{
		/// <summary>
		/// Returns false straight away if the base copy fails, and then no messages are rebuilt.
		/// </summary>
		protected override bool Copy(Element[] elements, Entity container, IClipboardBuffer buffer, Entity template) {
			bool result = base.Copy(elements, container, buffer, template);
			if (!result) {
				return result;
			}
			ReferenceCollection coll = container as ReferenceCollection;
			ArrayList linksList = new ArrayList();
			// Maps each newly created message to the anchor it must branch from; filled by
			// copyBaseProperties during the walk.
			Hashtable branchChildMessages = new Hashtable();
			foreach (Element elem in elements) {
				String metaclass = elem.getUniqueName().getMetaclass();
				if ("Object".Equals(metaclass)) {
					Entity entity = ModelSearchHelper.GetEntity(elem);
					linksList.AddRange(InteractionModelUtil.CollectMessagesFromParent(entity));
				}
			}
			// Sorting fixes the order in which messages are recreated, and that order decides the
			// chain and activation order numbers each new message receives.
			linksList.Sort(new SequenceSorter());
			foreach (Entity link in linksList) {
				processLink(link, buffer, coll, true, branchChildMessages);
			}
			// Branching runs only after every message has been created, because an anchor may
			// itself be a message that is copied later in the walk.
			foreach (Entity msg in branchChildMessages.Keys) {
				Entity anchor = branchChildMessages[msg] as Entity;
				InteractionModelUtil.BranchMessage(msg, anchor);
			}
			branchChildMessages.Clear();
			branchChildMessages = null;
			return result;
		}

		/// <summary>
		/// Returns the new message, or null if the link was already copied or creation failed. The
		/// getCreatedId result is -1 for an id that has not been copied yet.
		/// </summary>
		private Entity processLink(Entity link, IClipboardBuffer buffer, ReferenceCollection coll, bool omitMessageCreation, Hashtable anchorsMap) {
			if (buffer.getCreatedId(link.getUniqueName().getID()) != -1) {
				//its already copied
				return null;
			}

			Entity start = null;
			Entity finish = null;
			int chainNumber = 0;
			int stmtOrderNumber = 0;
			int from = 0;
			int to = 0;

			// Top-level messages, with omitMessageCreation true, connect the enclosing Objects and
			// get a fresh chain number. Nested messages start from the source activation or its
			// anchor and get a message order instead; chainNumber and from then stay 0.
			if (omitMessageCreation) {
				Entity source = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.
					FindParentByMetaclass((link as Link).Source as Entity, "Object", false);
				Entity destination = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.
					FindParentByMetaclass((link as Link).Destination as Entity, "Object", false);

				int sourceUid = buffer.getCreatedId(source.getUniqueName().getID());
				int destinationUid = buffer.getCreatedId(destination.getUniqueName().getID());
				// A non-negative id means the Object was pasted, so the message attaches to the
				// copy; otherwise it attaches to the original Object.
				if (sourceUid >= 0) {
					start = ModelAccess.getInstance().findElement(sourceUid) as Entity;
				} else {
					start = source;
				}
				if (destinationUid >= 0) {
					finish = ModelAccess.getInstance().findElement(destinationUid) as Entity;
				} else {
					finish = destination;
				}

				chainNumber = InteractionModelUtil.GetAvailableChainNumber(coll);
				from = InteractionModelUtil.GetAvailableActivationOrder(start);
				to = InteractionModelUtil.GetAvailableActivationOrder(finish);
			} else {
				Entity source = (link as Link).Source as Entity;
				// When the source activation carries an anchor, the nested message starts from
				// that anchor element instead.
				Object anchorUid = source.getObjectPropertyValue("Anchor_Activation");
				if (anchorUid != null) {
					source = ModelAccess.getInstance().findElement((int)anchorUid) as Entity;
				}
				Entity dest = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.
					FindParentByMetaclass((link as Link).Destination as Entity, "Object", false);

				int sourceUid = buffer.getCreatedId(source.getUniqueName().getID());
				int destinationUid = buffer.getCreatedId(dest.getUniqueName().getID());
				if (sourceUid >= 0) {
					start = ModelAccess.getInstance().findElement(sourceUid) as Entity;
				} else {
					start = source;
				}
				if (destinationUid >= 0) {
					finish = ModelAccess.getInstance().findElement(destinationUid) as Entity;
				} else {
					finish = dest;
				}

				stmtOrderNumber = InteractionModelUtil.GetAvailableMessageOrder(start);
				to = InteractionModelUtil.GetAvailableActivationOrder(finish);
			}
			Entity newLink = InteractionModelUtil.CreateMessage(start, finish, chainNumber, stmtOrderNumber, from, to);
			if (newLink == null) {
				return null;
			}
			copyBaseProperties(link, newLink, buffer, anchorsMap);

			Entity srcLink = (link as Link).Destination as Entity;
			Entity dstLink = (newLink as Link).Destination as Entity;
			// Maps the old destination activation to the new one so that nested messages sent from
			// it resolve to the copy.
			buffer.setCreatedId(srcLink.getUniqueName().getID(), dstLink.getUniqueName().getID());

			Entity container = (link as Link).Destination as Entity;
			// Children of the destination activation are copied before this link's own id is
			// recorded at the end.
			processBlockChilds(container, buffer, coll, anchorsMap);
			copyDependencies(link, newLink);

			buffer.setCreatedId(link.getUniqueName().getID(), newLink.getUniqueName().getID());
			return newLink;
		}

		/// <summary>
		/// Copies properties from the source message to the new one. Name, chain and order numbers
		/// are skipped, so the new message keeps the values it got on creation.
		/// </summary>
		private void copyBaseProperties(Entity src, Entity dst, IClipboardBuffer buffer, Hashtable anchorsMap) {
			PropertyEnumeration propertyEnum = src.properties();
			while (propertyEnum.hasMoreElements()) {
				Property prop = propertyEnum.next();
				String key = prop.getName();

				if ("Creation".Equals(key)) {
					if (dst.canSetPropertyValue("Creation", Boolean.TrueString)) {
						Entity srcParent = ModelSearchHelper.FindParentByMetaclass(
							(src as Link).Destination as Entity,
							"Object");
						Entity dstParent = ModelSearchHelper.FindParentByMetaclass(
							(dst as Link).Destination as Entity,
							"Object");
						// When both messages end on the same Object, the flag is cleared on the
						// original so that it is set on the copy only.
						if (srcParent == dstParent) {
							src.setPropertyValue("Creation", (String)null);
						}
						dst.setPropertyValue("Creation", Boolean.TrueString);
					}
				} else if ("Destruction".Equals(key)) {
					if (dst.canSetPropertyValue("Destruction", Boolean.TrueString)) {
						Entity srcParent = ModelSearchHelper.FindParentByMetaclass(
							(src as Link).Destination as Entity,
							"Object");
						Entity dstParent = ModelSearchHelper.FindParentByMetaclass(
							(dst as Link).Destination as Entity,
							"Object");
						if (srcParent == dstParent) {
							src.setPropertyValue("Destruction", (String)null);
						}
						dst.setPropertyValue("Destruction", Boolean.TrueString);
					}
				} else if ("branchingAnchorUid".Equals(key)) {
					String id = prop.getValue();
					Entity anchor = ModelAccess.getInstance().findElement(id) as Entity;
					int uid = anchor.getUniqueName().getID();
					int createdUid = buffer.getCreatedId(uid);
					if (createdUid >= 0) {
						anchor = ModelAccess.getInstance().findElement(createdUid) as Entity;
					}
					anchorsMap[dst] = anchor;
				} else if (!"$name".Equals(key) && !"ChainNumber".Equals(key) && !"OrderNumber".Equals(key)) {
					dst.setPropertyValue(key, prop.getValue());
				}
			}
		}

		private void copyDependencies(Entity srcElement, Entity dstElement) {
			InteractionModelUtil.CopyMessageDependencyLinks(srcElement, dstElement);
		}

		/// <summary>
		/// Recreates a conditional block under the copied parent message, or under the original
		/// message when that message was not copied, and then copies the block's children.
		/// </summary>
		private Entity processConditionalBlock(Entity srcBlock, IClipboardBuffer buffer, ReferenceCollection coll, Hashtable anchorsMap) {
			if (buffer.getCreatedId(srcBlock.getUniqueName().getID()) != -1) {
				//its already copied
				return null;
			}
			Entity srcMessage = srcBlock.getParent();
			Entity destMessage = null;
			int createdMessageUID = buffer.getCreatedId(srcMessage.getUniqueName().getID());
			if (createdMessageUID >= 0) {
				destMessage = ModelAccess.getInstance().findElement(createdMessageUID) as Entity;
			} else {
				destMessage = srcMessage;
			}

			// Example: if GetAvailableMessageOrder returns 3, the block is placed at message order
			// 2, and the statement order is taken within that message order.
			int messageOrder = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.GetAvailableMessageOrder(destMessage) - 1;
			int statementOrder = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.GetAvailableStatementOrder(destMessage, messageOrder);
			Entity newBlock = Elrevia.Together.DiagramInteraction.Util.InteractionModelUtil.CreateStatementBlock(destMessage, messageOrder, statementOrder);
			if (newBlock == null) {
				return null;
			}

			// The mapping is recorded before the children are processed, so if this block is
			// reached again during the recursion, the guard above returns early.
			buffer.setCreatedId(srcBlock.getUniqueName().getID(), newBlock.getUniqueName().getID());
			copyBlockOwnProperties(srcBlock, newBlock);
			processBlockChilds(srcBlock, buffer, coll, anchorsMap);

			buffer.setCreatedId(srcBlock.getUniqueName().getID(), newBlock.getUniqueName().getID());
			return newBlock;
		}

		/// <summary>
		/// Copies every property except the name and the two order numbers, which
		/// CreateStatementBlock has already set.
		/// </summary>
		private void copyBlockOwnProperties(Entity src, Entity dst) {
			PropertyEnumeration propertyEnum = src.properties();
			while (propertyEnum.hasMoreElements()) {
				Property prop = propertyEnum.next();
				String key = prop.getName();

				if (!"$name".Equals(key) && !"StmtOrderNumber".Equals(key) && !"OrderNumber".Equals(key)) {
					dst.setPropertyValue(key, prop.getValue());
				}
			}
		}

		/// <summary>
		/// Collects the direct message and conditional-block children of source, plus the messages
		/// under each of its branched activations. It sorts them by OrderSorter so the copies are
		/// created in the same relative order.
		/// </summary>
		private void processBlockChilds(Entity source, IClipboardBuffer buffer, ReferenceCollection coll, Hashtable anchorsMap) {
			ArrayList childsList = new ArrayList();
			EntityEnumeration childEnum = source.childEntities();
			while (childEnum.hasMoreElements()) {
				Entity child = childEnum.next();
				String childMetaclass = child.getUniqueName().getMetaclass();
				if ("Message Link".Equals(childMetaclass) || "Conditional Block".Equals(childMetaclass)) {
					childsList.Add(child);
				}
			}
			IList branchedActivations = source.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedActivations != null) {
				foreach (Entity acti in branchedActivations) {
					childEnum = acti.childEntities();
					while (childEnum.hasMoreElements()) {
						Entity child = childEnum.next();
						String childMetaclass = child.getUniqueName().getMetaclass();
						if ("Message Link".Equals(childMetaclass)) {
							childsList.Add(child);
						}
					}

				}
			}
			childsList.Sort(new OrderSorter());

			foreach (Entity child in childsList) {
				String childMetaclass = child.getUniqueName().getMetaclass();
				if ("Message Link".Equals(childMetaclass)) {
					processLink(child, buffer, coll, false, anchorsMap);
				} else {
					processConditionalBlock(child, buffer, coll, anchorsMap);
				}
			}
		}

		/// <summary>
		/// Reports success and does nothing else; Copy recreates the message links itself.
		/// </summary>
		protected override bool ProcessOutgoingLinks(IClipboardBuffer buffer) {
			return true;
		}
	}
}
