/*
 * Lays out a sequence diagram vertically: top-level chain elements are stacked down from a fixed
 * first Y. Each message's destination activation is placed just below the message and grown to
 * hold its contained elements. Lifelines are packed left to right and stretched to reach below the
 * lowest activation. The public Added and Reshaped handlers compare a shape's current position
 * with the one cached in a hashtable, shift the element and its contents by the difference, and
 * then re-lay the enclosing container or the whole chain. The cache must be refreshed after every
 * move, because every later delta is computed from it.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.Layout {
	public class SequenceLayout {
		private IDiagramService _diagramService;
		private ReferenceCollection _diagramReferenceCollection;
		/// <summary>
		/// Y at which the first top-level chain element is placed, both by full placement and by
		/// incremental chain re-placement.
		/// </summary>
		private int _firstMessageY = 105;
		/// <summary>
		/// Extra drop below a message before its destination activation starts; the code applies it
		/// only where the message is a creation message.
		/// </summary>
		private int _extraBranchingShift = 35;

		/// <summary>
		/// Last known positions keyed by Reference. Messages store their source point Y as a boxed
		/// int, and every other element stores its whole DisplayBox as a Rectangle. A missing entry
		/// is filled from the current shape on first query, so that query yields a zero delta.
		/// </summary>
		private Hashtable _yPositions = new Hashtable();

		public SequenceLayout(IDiagramService ds) {
			setDiagramService(ds);
		}

		private void setDiagramService(IDiagramService _newDiagramService) {
			_diagramService = _newDiagramService;
			_diagramReferenceCollection = _newDiagramService.DiagramReference;
		}

		/// <summary>
		/// Caches the new message's position first, so later reshapes measure against it, and then
		/// re-lays the enclosing container or the whole chain.
		/// </summary>
		public void messageAdded(Reference block) {
			storePosition(block);
			placeRefs(block);
		}

		/// <summary>
		/// Shifts the message and its contents by how far the source point moved from the cached Y;
		/// for example, cached 200 and now 230 gives delta 30. The shift refreshes the cache, so
		/// adjustRefs then re-places the message from the new Y.
		/// </summary>
		public void messageReshaped(Reference block) {
			if (block == null || block.isDeleted()) {
				return;
			}
			ILinkShape messageShape = getDiagramShape(block) as ILinkShape;
			int oldY = getStoredY(block);
			int delta = messageShape.SourcePoint.Y - oldY;
			if (delta != 0){
				shiftRefs(block, delta);
			}

			adjustRefs(block);
		}

		public void returnAdded(Reference ret) {
			placeReturn(ret);
		}

		public void returnReshaped(Reference ret) {
		}

		/// <summary>
		/// An added object is handled exactly like a reshaped one.
		/// </summary>
		public void objectAdded(Reference obj) {
			objectReshaped(obj);
		}

		/// <summary>
		/// Repacks lifelines so that none crowds its left neighbour, re-stretches every lifeline
		/// over the activations, and then re-routes each message reachable from the chain.
		/// </summary>
		public void objectReshaped(Reference obj) {
			optimizeObjectPositions();
			alignObjects();
			optimizeReferenceSizes();
		}

		/// <summary>
		/// Only caches the box; nothing is re-laid until the activation is reshaped.
		/// </summary>
		public void activationAdded(Reference activation) {
			storePosition(activation);
		}

		public void activationReshaped(Reference activation) {
			IShape activationShape = getDiagramShape(activation);
			Rectangle oldPosition = getStoredBox(activation);
			// Returns early only when the box is unchanged in every dimension; a width or X change
			// passes on with a zero delta.
			if (activationShape.DisplayBox.Equals(oldPosition)) {
				// no vertical change
				return;
			}
			int delta = activationShape.DisplayBox.Y - oldPosition.Y;

			// A moved activation drags the message leading into it. Shifting that message
			// re-places the activation under it together with everything the activation contains.
			Reference preceedingMessage = getPreceedingMessage(activation);
			if (preceedingMessage == null) {
				return;
			}
			if (delta != 0){
				shiftRefs(preceedingMessage, delta);
			}

			// Re-lays the container of that message, or the top-level chain, so that siblings
			// below make room.
			placeRefs(preceedingMessage);
		}

		public void statementAdded(Reference statement) {
			placeRefs(statement);
		}

		public void statementReshaped(Reference statement) {
			Reference reference = statement;

			// The statement node is shifted by how far its top moved from the cached box, and then
			// its container is re-laid.
			IShape refShape = getDiagramShape(statement);
			int oldY = getStoredBox(statement).Y;
			int delta = refShape.DisplayBox.Y - oldY;
			if (delta != 0){
			  shiftRefs(reference, delta);
			}

			placeRefs(reference);
		}
  
		// Straightens InteractionDiagrams completely
		public void optimizeAll() {
			// Ordering by current X first keeps the existing left-to-right order of lifelines when
			// they are repacked.
			IList orderedObjects = getOrderedObjects();

			optimizeObjectPositions(orderedObjects);
			// Lays out the chain from _firstMessageY and returns the Y just past its last element
			// plus the 15-pixel gap.
			int maxHeight = optimizeReferencePositions();
			// For example, if the last element ends at 600, the returned Y is 615 and lifelines
			// reach 665, unless an object is destructed.
			optimizeObjectPositions(orderedObjects, maxHeight+50);
		}

		// (re)positions and recursively children
		private int placeOne(Reference reference, int start_y) {
			// Message Links go to message placement, which also places the destination activation;
			// every other metaclass is treated as a node box. Both paths return the Y where the
			// placed element's content ends.
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				return placeOneMessage(reference, start_y);
			} else {
				return placeOneNonMessage(reference, start_y);
			}
		}

		private int placeOneMessage(Reference reference, int start_y) {

			// Without a message link shape the start Y comes back unchanged, so the next sibling
			// is stacked at the same place.
			SMessageLinkShape shapeWrapper = getDiagramShape(reference) as SMessageLinkShape;
			if (shapeWrapper == null) {
				return start_y;
			}

			// Chain and branching messages set their source activation's top to the message Y and
			// later stretch that activation down.
			bool isChainMessage = InteractionModelUtil.IsChainMessage(reference) || isBranchingMessage(reference);
			Reference source = getSourceReference(reference);
			INodeShape sourceShape = getDiagramShape(source) as INodeShape;

			Reference destination = getDestinationReference(reference);
			INodeShape destinationShape = getDiagramShape(destination) as INodeShape;

			bool isCreationMessage = isCreation(reference);
			bool isNonatomic = isNonatomicDelivery(reference);
			placeOneMessage(reference, start_y, sourceShape.DisplayBox, destinationShape.DisplayBox, isNonatomic, isCreationMessage);

			if (isChainMessage) 	{
			  sourceShape.Location = new Point(sourceShape.Location.X, start_y);
			}

			// Trace: a creation, nonatomic message at Y 100 puts the destination activation's top
			// at 100 + 35 + 15 = 150.
			if (isCreationMessage) {
				start_y += _extraBranchingShift;
			}

			if (isNonatomic) {
				start_y += 15;
			}

			destinationShape.Location = new Point(destinationShape.Location.X, start_y);

			IList contained = getContainedReferences(destination);
			// Each child starts 15 below the previous child's end, and the activation ends 15 past
			// the last child. For example, a top at 150 and one child ending at 200 gives start_y
			// 215 and height 65.
			if (contained.Count > 0) {
				start_y += 15;
				foreach (Reference r in contained) {
					start_y = placeOne(r, start_y)+15;
				}
				destinationShape.Size = new Size(destinationShape.Size.Width, start_y - destinationShape.Location.Y);
			} else {
      			// An empty activation gets a fixed height of 25, and the running Y moves to its
      			// bottom.
      			destinationShape.Size = new Size(destinationShape.Size.Width, 25);
				start_y += destinationShape.Size.Height;
			}

			// A chain or branching message also stretches its source activation down to wherever
			// the target's contents end, and so does every message a branched activation sends.
			if (isChainMessage || source.getEntity().getObjectPropertyValue("Anchor_Activation") != null) {
			  sourceShape.Size = new Size(sourceShape.Size.Width, start_y - sourceShape.Location.Y);
			}

			// The return link is routed only now, because its Y comes from the destination
			// activation's final bottom.
			if (InteractionModelUtil.HasReturnLink(reference)) {
				placeReturn(InteractionModelUtil.FindReturnLink(reference));
			}

			// Refreshes the cache after moving, so that later shifts compute their deltas from
			// these positions.
			storePosition(destination);
			if (isChainMessage) {
				storePosition(source);
			}

			return start_y;
		}

		private int placeOneNonMessage(Reference reference, int start_y) {

			INodeShape nodeShape = getDiagramShape(reference) as INodeShape;
			if (nodeShape == null) {
  				return start_y;
			}
			// Node boxes are moved to the start Y and sized to their contents with the same
			// 15-pixel padding and empty height of 25 as activations.
			nodeShape.Location = new Point(nodeShape.Location.X, start_y);

			IList contained = getContainedReferences(reference);
			if (contained.Count > 0) {
				start_y += 15;
				foreach (Reference r in contained) {
					start_y = placeOne(r, start_y) + 15;
				}

				nodeShape.Size = new Size(nodeShape.Size.Width, start_y - nodeShape.Location.Y);
			} else {
				nodeShape.Size = new Size(nodeShape.Size.Width, 25);
				start_y += nodeShape.Size.Height;
			}

			storePosition(reference);
			return start_y;
		}

		/// <summary>
		/// Places each top-level chain element 15 below the previous one, then lengthens source
		/// activations that have branched activations tied to the messages.
		/// </summary>
		private int optimizeReferencePositions() {
			int next_y = _firstMessageY;
			IList chained = getChainedReferences();
			foreach (Reference reference in chained) {
				next_y = placeOne(reference, next_y) + 15;
			}
			adjustSourceHeights(chained);
			return next_y;
		}

		/// <summary>
		/// Resets every lifeline head to Y 20 and packs the lifelines from X 20, each 20 pixels
		/// right of the previous one's width. Shapeless objects take no space; for example, widths
		/// 100 and 80 give X 20 and 140.
		/// </summary>
		private void optimizeObjectPositions(IList objects) {
			int next_x = 20;
			foreach (Reference obj in objects) {
				INodeShape objectShape = getDiagramShape(obj) as INodeShape;
				if (objectShape != null) {
					objectShape.Location = new Point(next_x, 20);
					next_x += objectShape.Size.Width + 20;
				}
			}
		}

		private void optimizeObjectPositions(IList objects, int height) {
			foreach (Reference obj in objects) {
				alignShapeHeight(obj, height);
			}
		}

		/// <summary>
		/// Incremental counterpart of placeOne: it keeps cached positions, pushes contents down
		/// only where they would overlap, and only ever grows boxes.
		/// </summary>
		private void adjustRefs(Reference reference) {
			if (reference == null || reference.isDeleted()) {
				return;
			}

			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				adjustMessage(reference);
			} else {
				adjustNonMessage(reference);
			}
		}

		private void adjustMessage(Reference message) {
			if (message == null || message.isDeleted()) {
				return;
			}

			SMessageLinkShape shapeWrapper = getDiagramShape(message) as SMessageLinkShape;
			if (shapeWrapper == null) {
				return;
			}

			bool isChainMessage = InteractionModelUtil.IsChainMessage(message) || isBranchingMessage(message);
			Reference destination = getDestinationReference(message);
			NodeShape destinationShape = getDiagramShape(destination) as NodeShape;

			Reference source = getSourceReference(message);
			NodeShape sourceShape = getDiagramShape(source) as NodeShape;

			bool isCreationMessage = isCreation(message);
			bool isNonatomic = isNonatomicDelivery(message);

			// Starts from the cached Y instead of a passed one, so the message stays where the
			// user left it.
			int start_y = getStoredY(message);
			placeOneMessage(message, start_y, sourceShape.DisplayBox, destinationShape.DisplayBox, isNonatomic, isCreationMessage);

			if (isChainMessage) {
				sourceShape.Location = new Point(sourceShape.Location.X, start_y);
			}

			if (isCreationMessage) {
				start_y += _extraBranchingShift;
			}

			if (isNonatomic) {
				start_y += 15;
			}

			destinationShape.Location = new Point(destinationShape.Location.X, start_y);

			IList contained = getContainedReferences(destination);
			if (contained.Count > 0) {
				start_y += 15;
				foreach (Reference r in contained) {
					// A child is pushed down only when it starts above the running Y. For example,
					// a running Y of 180 and a child cached at 170 shifts the child by 10, while a
					// child at 200 keeps its gap.
					int oldY = getStoredY(r);
					int delta = start_y - oldY;
					if (delta > 0) {
						shiftRefs(r, delta);
					}
					start_y = getBottom(r) + 15;
				}
				int neededHeight = start_y - destinationShape.Location.Y;
				// The activation only grows here and never shrinks, so extra space a user added is
				// kept.
				if (neededHeight > destinationShape.Size.Height) {
					destinationShape.Size = new Size(destinationShape.Size.Width, start_y - destinationShape.Location.Y);
				}
			}

			if (isChainMessage) {
				// Here the source activation ends exactly at the destination's bottom.
				sourceShape.Size = new Size(sourceShape.Size.Width, destinationShape.DisplayBox.Bottom - sourceShape.Location.Y);
			}

			storePosition(destination);
			if (isChainMessage) {
				storePosition(source);
			}

			// After the message and its destination settle, returns are re-routed and the change
			// moves outward: placeRefs adjusts the container, which calls placeRefs in turn up to
			// the top-level chain.
			placeReturnLinks(message);
			placeRefs(message);
		}

		private void placeReturnLinks(Reference message) {
			// For a branching message, the affected returns are the anchor message's own return
			// and the returns of every message sent from the anchor source's branched activations.
			// Otherwise only this message's return is re-routed.
			string branchingAnchorUid = message.getEntity().getPropertyValue("branchingAnchorUid");
			if (branchingAnchorUid != null) {
				Entity anchor = message.getModel().findElement(branchingAnchorUid) as Entity;
				Reference anchorRef = _diagramReferenceCollection.FindReferenceForOrigin(anchor);
				if (anchorRef != null && InteractionModelUtil.HasReturnLink(anchorRef)) {
					placeReturn(InteractionModelUtil.FindReturnLink(anchorRef));
				}

				Entity anchorSource = ((Link) anchor).Source as Entity;
				IList branchedRefs = anchorSource.getObjectPropertyValue("Branched_Activations") as IList;
				if (branchedRefs != null) {
					foreach (Entity branchedActivation in branchedRefs) {
						EntityEnumeration branchedActivationChildren = branchedActivation.childEntities();
						while (branchedActivationChildren.hasMoreElements()) {
							Entity child = branchedActivationChildren.next();
							if ("Message Link".Equals(child.getUniqueName().getMetaclass())) {
								Reference childRef = _diagramReferenceCollection.FindReferenceForOrigin(child);
								if (childRef != null && InteractionModelUtil.HasReturnLink(childRef)) {
									placeReturn(InteractionModelUtil.FindReturnLink(childRef));
								}
							}
						}
					}
				}
			} else if (InteractionModelUtil.HasReturnLink(message)) {
				placeReturn(InteractionModelUtil.FindReturnLink(message));
			}
		}

		private void adjustNonMessage(Reference reference) {
			if (reference == null || reference.isDeleted()) {
				return;
			}

			// Keeps the node at its cached top and only pushes contained elements down and grows
			// the box, as adjustMessage does for activations.
			int start_y = getStoredY(reference);
			INodeShape nodeShape = getDiagramShape(reference) as INodeShape;
			if (nodeShape == null) {
				return;
			}

			IList contained = getContainedReferences(reference);
			if (contained.Count > 0) {
				start_y += 15;
				foreach (Reference r in contained) {
					int oldY = getStoredY(r);
					int delta = start_y - oldY;
					if (delta > 0) {
						shiftRefs(r, delta);
					}
					start_y = getBottom(r) + 15;
				}
			}

			// With no contents the running Y stays at the cached top, so the box size is normally
			// left as is.
			int neededHeight = start_y - nodeShape.Location.Y;
			if (neededHeight > nodeShape.Size.Height) {
				nodeShape.Size = new Size(nodeShape.Size.Width, start_y - nodeShape.Location.Y);
			}
			storePosition(reference);
			placeRefs(reference);
		}

		private void placeReturn(Reference ret) {
			if (ret.isDeleted()) {
				return;
			}

			// Rebuilds the return as a four-point polyline from the bottom of the called
			// activation back to the caller.
			ILinkShape returnShape = getDiagramShape(ret) as ILinkShape;
			if (returnShape == null) {
				return;
			}

			Reference source = (ret).Source as Reference;
			Reference destination = (ret).Destination as Reference;
			INodeShape sourceShape = getDiagramShape(source) as INodeShape;
			INodeShape destinationShape = getDiagramShape(destination) as INodeShape;
			Rectangle sourceBox = sourceShape.DisplayBox;
			Rectangle destinationBox = destinationShape.DisplayBox;

			// The return Y defaults to the source activation's bottom. It drops lower to clear
			// branched activations tied to this message, or, when the destination is itself
			// branched, to its anchor's branches.
			int returnY = sourceBox.Bottom;
			INodeShape anchorShape = null;
			Entity message = InteractionModelUtil.GetMessageForReturn(ret).getEntity();
			int branchedBottom = getBranchedActivationBottom(destination.getEntity(), message);
			if (branchedBottom > 0) {
				returnY = returnY > branchedBottom ? returnY : branchedBottom;
			} else {
				Object anchorKey = destination.getEntity().getObjectPropertyValue("Anchor_Activation");
				if (anchorKey != null) {
					// The anchor key is looked up as an int element id. The return then ends at
					// the anchor activation's X instead of the destination's X.
					Entity anchorActivation = destination.getModel().findElement((int) anchorKey) as Entity;
					Reference anchorRef = _diagramReferenceCollection.FindReferenceForOrigin(anchorActivation);
					anchorShape = getDiagramShape(anchorRef) as INodeShape;
					int anchorBottom = getBranchedActivationBottom(anchorActivation, null);
					returnY = returnY > anchorBottom ? returnY : anchorBottom;
				}
			}

			// A recursive return is drawn as a box offset 15 inside both left edges with a
			// 23-pixel jog. Its last leg drops to the return Y only when branches forced it lower;
			// otherwise it sits 10 below the start.
			bool isRecursiveMessage = isRecursive(InteractionModelUtil.GetMessageForReturn(ret));
			Point[] points = null;
			if (isRecursiveMessage) {
				int sourceX = sourceBox.Left + 15;
				// A non-positive bottom falls back to the shape's current endpoint Y.
				int sourceY = sourceBox.Bottom > 0 ? sourceBox.Bottom - 10 : returnShape.SourcePoint.Y;
				int destinationX = anchorShape == null ? destinationBox.Left + 15 : anchorShape.DisplayBox.Left + 15;
				int destinationY = returnY > 0 ? returnY : returnShape.DestinationPoint.Y;

				points = new Point[] {
					new Point(sourceX, sourceY),
					new Point(sourceX + 23, sourceY),
					new Point(sourceX + 23, branchedBottom > 0 ? destinationY : sourceY + 10),
					new Point(destinationX, destinationY)
				};
			} else {
				int sourceX = sourceBox.Left;
				int sourceY = sourceBox.Bottom > 0 ? sourceBox.Bottom : returnShape.SourcePoint.Y;
				int destinationX = anchorShape == null ? destinationBox.Left : anchorShape.DisplayBox.Left;
				int destinationY = returnY > 0 ? returnY : returnShape.DestinationPoint.Y;

				Point sourceBend = Point.Empty;
				Point destinationBend = Point.Empty;
				// For example, a source left at 300 and a destination left at 100 take the else
				// path, giving the points (300,y1), (280,y1), (150,y2), (115,y2). Left-to-right
				// returns mirror this with +15 at the source.
				if (isLeftToRight(sourceBox, destinationBox)) {
					sourceX += 15;
					sourceBend = new Point(sourceX + 20, sourceY);
					destinationBend = new Point(destinationX - 35, destinationY);
				} else {
					destinationX += 15;
					sourceBend = new Point(sourceX - 20, sourceY);
					destinationBend = new Point(destinationX + 35, destinationY);
				}

				points = new Point[] {
					new Point(sourceX, sourceY),
					sourceBend,
					destinationBend,
					new Point(destinationX, destinationY)
				};
			}

			// Old points are cleared first, so the route is replaced rather than extended.
			returnShape.removePoints();
			for (int i = 0; i < points.Length; ++i) {
				returnShape.addPoint(points[i]);
			}
			((Elrevia.Together.DiagramBasics.Shapes.Link.LinkShape) returnShape).updateLabelPositions();
		}

		/// <summary>
		/// Gives the lowest bottom among branched activations whose messages name this message's
		/// uin as their branching anchor; a null message matches any branch. It returns 0 when none
		/// match, which callers read as no branches.
		/// </summary>
		private int getBranchedActivationBottom(Entity activation, Entity message) {
			int bottom = 0;
			IList branchedRefs = activation.getObjectPropertyValue("Branched_Activations") as IList;
			if (branchedRefs != null) {
				foreach (Entity branchedActivation in branchedRefs) {
					EntityEnumeration branchedActivationChildren = branchedActivation.childEntities();
					while (branchedActivationChildren.hasMoreElements()) {
						Entity child = branchedActivationChildren.next();
						if ("Message Link".Equals(child.getUniqueName().getMetaclass())) {
							string anchorUid = child.getPropertyValue("branchingAnchorUid");
							// Each branched activation counts at most once, because the inner loop
							// stops at the first matching message, even when that activation has
							// no reference or shape.
							if (message == null || message.getUniqueName().getUin().Equals(anchorUid)) {
								Reference activationRef = _diagramReferenceCollection.FindReferenceForOrigin(branchedActivation);
								if (activationRef == null) {
									break;
								}
								INodeShape activationShape = getDiagramShape(activationRef) as INodeShape;
								if (activationShape == null) {
									break;
								}
								if (activationShape.DisplayBox.Bottom > bottom) {
									bottom = activationShape.DisplayBox.Bottom;
								}
								break;
							}
						}
					}
				}
			}
			return bottom;
		}

		/// <summary>
		/// Propagates a change outward: the container is adjusted, and the container in turn calls
		/// placeRefs on itself until a top-level element re-checks the whole chain.
		/// </summary>
		private void placeRefs(Reference reference) {
			Reference container = getContainingReference(reference);
			if (container != null) {
				adjustRefs(container);
			} else {
				placeChain();
			}
		}

		/// <summary>
		/// Walks the top-level chain from _firstMessageY and pushes an element down only if it
		/// would start above the previous bottom plus 15, so gaps a user opened are kept.
		/// </summary>
		private void placeChain() {
			int next_y = _firstMessageY;
			IList chained = getChainedReferences();
			foreach (Reference reference in chained) {
				if (reference != null && !reference.isDeleted()) {
					int oldY = getStoredY(reference);
					int delta = next_y - oldY;
					if (delta > 0) {
						shiftRefs(reference, delta);
					}
					next_y = getBottom(reference) + 15;
				}
			}
			adjustSourceHeights(chained);
			// Removes the trailing gap so that lifelines end 50 below the last bottom; for
			// example, a bottom of 600 gives 650.
			next_y -= 15;
			optimizeObjectPositions(getNotDeletedObjects(), next_y + 50);
		}

		/// <summary>
		/// Only sources with branched activations tied to the message are resized. Each then ends
		/// at whichever is further down: the branch bottom or the destination's bottom.
		/// </summary>
		private void adjustSourceHeights(IList messages) {
			foreach (Reference message in messages) {
				if (message != null && !message.isDeleted()) {
					Reference source = (message).Source as Reference;
					INodeShape sourceShape = getDiagramShape(source) as INodeShape;
					Reference destination = (message).Destination as Reference;
					INodeShape destinationShape = getDiagramShape(destination) as INodeShape;
					int branchedBottom = getBranchedActivationBottom(source.getEntity(), message.getEntity());
					int bottom = branchedBottom > destinationShape.DisplayBox.Bottom ? branchedBottom : destinationShape.DisplayBox.Bottom;
					if (sourceShape != null && branchedBottom > 0) {
						sourceShape.Size = new Size(sourceShape.Size.Width, bottom - sourceShape.Location.Y);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the list overload, this only pushes a lifeline right when it would come within 20
		/// of its left neighbour's right edge; Y and wider gaps are kept.
		/// </summary>
		private void optimizeObjectPositions() {
			int next_x = 20;
			IList objects = getOrderedObjects();
			foreach (Reference obj in objects) {
				INodeShape objectShape = getDiagramShape(obj) as INodeShape;
				if (objectShape != null) {
					Rectangle objectShapeBox = objectShape.DisplayBox;
					if (objectShapeBox.X < next_x) {
						objectShape.Location = new Point(next_x, objectShapeBox.Y);
					}
					next_x = objectShape.DisplayBox.Right + 20;
				}
			}
		}

		/// <summary>
		/// Insertion by X: an object goes in front of the first listed object whose X is the same
		/// or greater. An object without a shape goes first, and one whose head has Y 0 is appended
		/// at the end.
		/// </summary>
		private IList getOrderedObjects() {
			IList objects = new ArrayList();
			IList refs = getNotDeletedObjects();
			foreach (Reference obj in refs) {
				INodeShape objectShape = getDiagramShape(obj) as INodeShape;
				int i = 0;
				for (i = 0; i < objects.Count; i++) {
					if (objectShape == null) {
						break;
					}
					INodeShape next = getDiagramShape(objects[i] as Reference) as INodeShape;
					if (objectShape.Location.Y != 0) {
						if (objectShape.Location.X <= next.Location.X) {
							break;
						}
					}
				}
				objects.Insert(i, obj);
			}

			return objects;
		}

		private void alignObjects() {
			IList refs = getNotDeletedObjects();
			foreach (Reference obj in refs) {
				fitInShapeHeight(obj);
			}
		}

		private void fitInShapeHeight(Reference obj) {
			int defaultMinHeight = 140;
			// A lifeline must reach 50 below the lowest activation on the diagram but never less
			// than 140; for example, a lowest bottom of 60 gives 140 and one of 400 gives 450.
			int minimumHeight = getLastActivationBottom() + 50;
			if (minimumHeight < defaultMinHeight) {
				minimumHeight = defaultMinHeight;
			}
			alignShapeHeight(obj, minimumHeight);
		}

		private void alignShapeHeight(Reference objReference, int minHeight) {
			SequenceObjectShape shape = getDiagramShape(objReference) as SequenceObjectShape;
			if (shape == null) {
				return;
			}
			shape.willChange();
			shape.EventsLocked = true;
			// A constructed object's head sits 70 above its first activation; for example, a first
			// activation at 200 gives a head at 130. Other heads sit at Y 20. A destructed
			// lifeline ends 10 below its own last activation, and others end at minHeight.
			int y = isConstructed(objReference) ? getFirstActivationTop(objReference) - 70 : 20;
			shape.Location = new Point(shape.Location.X, y);
			int height = isDestructed(objReference) ? getLastActivationBottom(objReference) + 10 : minHeight;
			shape.Size = new Size(shape.Size.Width, height - y);
			shape.EventsLocked = false;
			shape.changed();
		}

		/// <summary>
		/// Collects what is laid out inside an element: its non-deleted Message Link and
		/// Conditional Block references, plus messages in its branched activations found through
		/// model entities. The result is sorted by RefOrderSorter when there is more than one.
		/// </summary>
		private IList getContainedReferences(Reference parent) {
			ArrayList contained = new ArrayList();

			ReferenceEnumeration referenceChildren = parent.references();

			while (referenceChildren.hasMoreElements()) {
				Reference reference = referenceChildren.next();
				string metaClass = reference.getUniqueName().getMetaclass();
				if (!reference.isDeleted() && (metaClass.Equals("Message Link") || metaClass.Equals("Conditional Block"))) {
					contained.Add(reference);
				}
			}

			System.Collections.IList branchedRefs = parent.getEntity().getObjectPropertyValue("Branched_Activations") as System.Collections.IList;
			if (branchedRefs != null) {
				foreach (Entity branchedActivation in branchedRefs) {
					EntityEnumeration branchedActivationChildren = branchedActivation.childEntities();
					while (branchedActivationChildren.hasMoreElements()) {
						Entity needle = branchedActivationChildren.next();
						if ("Message Link".Equals(needle.getUniqueName().getMetaclass())) {
							Reference messageRefChild = _diagramReferenceCollection.FindReferenceForOrigin(needle);
							if (messageRefChild != null) {
								contained.Add(messageRefChild);
							}
						}
					}
				}
			}

			if (contained.Count > 1) {
				contained.Sort(new RefOrderSorter());
			}
			return contained;
		}

		private IList getChainedReferences() {
			// The top-level order comes from the Chain_Sequence property; when it is missing, an
			// empty list makes every caller's loop do nothing.
			ArrayList chained = _diagramReferenceCollection.getObjectPropertyValue("Chain_Sequence") as ArrayList;
			if (chained == null) {
				return new ArrayList();
			} else {
				return chained;
			}
		}

		/// <summary>
		/// Lifelines are the non-deleted references of metaclass Object held directly by the
		/// diagram's reference collection.
		/// </summary>
		private IList getNotDeletedObjects() {
			IList objects = new ArrayList();
			ReferenceEnumeration refs = _diagramReferenceCollection.references();
			while (refs.hasMoreElements()) {
				Reference child = refs.next();
				if (child != null
				  && !child.isDeleted()
				  && child.getUniqueName().getMetaclass().Equals("Object")) {
					objects.Add(child);
				}
			}

			return objects;
		}

		/// <summary>
		/// Moves an element and everything it contains by delta. Unlike adjust, contents get the
		/// same delta whether or not they overlap.
		/// </summary>
		private void shiftRefs(Reference reference, int delta) {
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				shiftMessage(reference, delta);
			} else {
				shiftNonMessage(reference, delta);
			}
		}

		private void shiftMessage(Reference msg, int delta) {
			if (msg == null || msg.isDeleted()) {
			  return;
			}

			SMessageLinkShape shapeWrapper = getDiagramShape(msg) as SMessageLinkShape;

			if (shapeWrapper == null) {
			  return;
			}

			bool isChainedRef = InteractionModelUtil.IsChainMessage(msg) || isBranchingMessage(msg);
			Reference source = getSourceReference(msg);
			NodeShape sourceShape = getDiagramShape(source) as NodeShape;

			Reference destination = getDestinationReference(msg);
			NodeShape destinationShape = getDiagramShape(destination) as NodeShape;

			bool isCreationMessage = isCreation(msg);
			bool isNonatomic = isNonatomicDelivery(msg);

			// The new Y is the cached Y plus delta, which is why every move must refresh the
			// cache.
			int start_y = getStoredY(msg) + delta;
			placeOneMessage(msg, start_y, sourceShape.DisplayBox, destinationShape.DisplayBox, isNonatomic, isCreationMessage);


			if (isChainedRef) {
				sourceShape.Location = new Point(sourceShape.Location.X, start_y);
			}

			if (isCreationMessage) {
				start_y += _extraBranchingShift;
			}

			if (isNonatomic) {
				start_y += 15;
			}

			destinationShape.Location = new Point(destinationShape.Location.X, start_y);

			IList contained = getContainedReferences(destination);
			// Contents are shifted by the same delta, and the destination activation's height is
			// not recomputed here.
			foreach (Reference r in contained) {
			  shiftRefs(r, delta);
			}

			placeReturnLinks(msg);
			storePosition(destination);

			if (isChainedRef) {
				storePosition(source);
			}
		}

		private void shiftNonMessage(Reference nonMsg, int delta) {
			if (nonMsg == null || nonMsg.isDeleted()) {
			  return;
			}

			// The node's top moves to its cached top plus delta, and its contents follow by the
			// same amount.
			int start_y = getStoredY(nonMsg) + delta;
			INodeShape nodeShape = getDiagramShape(nonMsg) as INodeShape;
			nodeShape.Location = new Point(nodeShape.Location.X, start_y);

			IList contained = getContainedReferences(nonMsg);
			foreach (Reference r in contained) {
			  shiftRefs(r, delta);
			}

			storePosition(nonMsg);
		}

		private void optimizeReferenceSizes() {
			// Re-routes every message reachable from the chain at its current Y, descending
			// through each destination activation's messages.
			IList chained = getChainedReferences();
 
			foreach (Reference reference in chained) {
				optimizeReferenceSizes(reference);
			}
		}

		private void optimizeReferenceSizes(Reference reference) {
			if (reference == null || reference.isDeleted()) {
				return;
			}

			SMessageLinkShape shapeWrapper = getDiagramShape(reference) as SMessageLinkShape;
			// A message without a link shape stops the descent, while non-message elements fall
			// through and only contribute their messages.
			if (shapeWrapper == null && "Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				return;
			}

			IList messages = null;
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				IShape sourceShape = getDiagramShape(getSourceReference(reference));
				Reference destination = getDestinationReference(reference);
				IShape destinationShape = getDiagramShape(destination);
				bool isCreationMessage = isCreation(reference);
				// Passing -1 keeps the shape's existing endpoint Y values, so only the X positions
				// and return are recomputed.
				placeOneMessage(reference, -1, sourceShape.DisplayBox, destinationShape.DisplayBox, false, isCreationMessage);
				if (InteractionModelUtil.HasReturnLink(reference)) {
					placeReturn(InteractionModelUtil.FindReturnLink(reference));
				}
				messages = InteractionModelUtil.CollectMessagesFromActivation(destination);
			} else {
				messages = InteractionModelUtil.CollectMessagesFromActivation(reference);
			}

			foreach (Reference message in messages) {
				optimizeReferenceSizes(message);
			}
		}

		/// <summary>
		/// Routes one message line and refreshes the branch anchors that depend on it. A negative
		/// start_y keeps the current endpoint Y values.
		/// </summary>
		private void placeOneMessage(Reference reference, int start_y, Rectangle sourceBox, Rectangle destinationBox, bool isNonatomic, bool isCreationMessage) {

			SMessageLinkShape shapeWrapper = getDiagramShape(reference) as SMessageLinkShape;

			bool isRecursiveMessage = isRecursive(reference);
			if (isBranchingMessage(reference)) {
				placeBranchAnchor(reference, shapeWrapper);
			}

			Reference source = (reference).Source as Reference;
			// Every branched activation of the source has its first message's anchor refreshed,
			// because moving this message can move the point those anchors follow.
			System.Collections.IList branchedRefs = source.getObjectPropertyValue("Branched_Activations") as System.Collections.IList;
			if (branchedRefs != null) {
				foreach (Reference branchedActivation in branchedRefs) {
					IList msgs = InteractionModelUtil.CollectMessagesFromActivation(branchedActivation);
					placeBranchAnchor(msgs[0] as Reference, null);
				}
			}

			// A recursive message loops from 15 inside the source's left edge, runs 30 right and
			// 10 down, then enters the nested activation 10 below the start (25 below when
			// nonatomic). For example, lefts 100 and 110 at Y 200 give (115,200), (145,200),
			// (145,210), (125,210).
			if (isRecursiveMessage) {
				int sourceRightX = sourceBox.Left + 15;
				int sourceLowerY = start_y >= 0 ? start_y : shapeWrapper.SourcePoint.Y;

				int destinationLeftX = destinationBox.Left + 15;
				int destinationUpperY = start_y >= 0 ? start_y + 10 : shapeWrapper.DestinationPoint.Y;
				if (isNonatomic) {
					destinationUpperY += 15;
				}

				Point[] points = {
					new Point(sourceRightX, sourceLowerY),
					new Point(sourceRightX + 30, sourceLowerY),
					new Point(sourceRightX + 30, sourceLowerY + 10),
					new Point(destinationLeftX, destinationUpperY)
				};

				shapeWrapper.removePoints();
				for (int i = 0; i < points.Length; ++i) {
					shapeWrapper.addPoint(points[i]);
				}
			} else {
				int sourceX = sourceBox.Left;
				int sourceY = start_y >= 0 ? start_y : shapeWrapper.SourcePoint.Y;
				int destinationX = destinationBox.Left;
				int destinationY = start_y >= 0 ? start_y : shapeWrapper.DestinationPoint.Y;

				// The nonatomic drop of 15 for the arrow head is applied only when a positive Y is
				// given.
				if (start_y > 0) {
					if (isNonatomic) {
						destinationY += 15;
					}
				}

				// Left-to-right messages leave from 15 right of the source's left edge and end at
				// the destination's left. Right-to-left messages end 15 right of the destination's
				// left. A creation message ends at the created object's facing edge.
				if (isLeftToRight(sourceBox, destinationBox)) {
					sourceX += 15;
					if (isCreationMessage) {
						Reference objectRef = getObject(reference);
						IShape objectShape = getDiagramShape(objectRef);
						destinationX = objectShape.DisplayBox.Left;
					}
				} else {
					destinationX += 15;
					if (isCreationMessage) {
						Reference objectRef = getObject(reference);
						IShape objectShape = getDiagramShape(objectRef);
						destinationX = objectShape.DisplayBox.Right;
					}
				}

				shapeWrapper.SourcePoint = new Point(sourceX, sourceY);
				shapeWrapper.DestinationPoint = new Point(destinationX, destinationY);
			}
			// Labels and dependent branch anchors follow the new geometry, and the message's
			// source Y is cached.
			shapeWrapper.updateLabelPositions();
			updateActivations(reference);
			storePosition(reference);
		}

		private void updateActivations(Reference reference) {
			// Finds the messages sent from the source's branched activations through model
			// entities, then maps them to diagram references before refreshing their anchors.
			Entity source = (reference.getEntity() as Link).Source as Entity;
			System.Collections.IList branchedRefs = source.getObjectPropertyValue("Branched_Activations") as System.Collections.IList;
			if (branchedRefs != null) {
				foreach (Entity branchedActivation in branchedRefs) {
					EntityEnumeration branchedActivationChildren = branchedActivation.childEntities();
					while (branchedActivationChildren.hasMoreElements()) {
						Entity messageActivation = branchedActivationChildren.next();
						if ("Message Link".Equals(messageActivation.getUniqueName().getMetaclass())) {
							Reference messageRefChild = _diagramReferenceCollection.FindReferenceForOrigin(messageActivation);
							if (messageRefChild != null) {
								placeBranchAnchor(messageRefChild, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Points the branching message's anchor marker at its anchor message's source point, moved
		/// 15 right when the anchor runs right to left. It also records whether the anchor lies
		/// below the branching message's start.
		/// </summary>
		private void placeBranchAnchor(Reference message, SMessageLinkShape messageShapeWrapper) {
			if (messageShapeWrapper == null) {
				messageShapeWrapper = getDiagramShape(message) as SMessageLinkShape;
			}

			Reference anchor = _diagramReferenceCollection.FindReferenceForOrigin(InteractionModelUtil.GetBranchingAnchor(message));
			if (anchor != null && !anchor.isDeleted()) {
				ILinkShape anchorShape = getDiagramShape(anchor) as ILinkShape;
				Point anchorPoint = anchorShape.SourcePoint;
				if (!isLeftToRight(anchor)) {
					anchorPoint.X += 15;
				}
				messageShapeWrapper.BranchAnchorPoint = anchorPoint;
				messageShapeWrapper.AnchorBelowBranched = anchorShape.SourcePoint.Y > messageShapeWrapper.SourcePoint.Y;
			}
		}

		private int getBottom(Reference reference) {
			if (reference.isDeleted()) {
				return 0;
			}

			// A message's bottom is its destination activation's bottom, since that box holds
			// everything the message triggers. Deleted or shapeless elements give 0.
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				Reference destination = getDestinationReference(reference);
				INodeShape destinationShape = getDiagramShape(destination) as INodeShape;
				if (destinationShape != null) {
					return destinationShape.DisplayBox.Bottom;
				}
				return 0;
			}

			INodeShape shape = getDiagramShape(reference) as INodeShape;
			if (shape != null) {
				return shape.DisplayBox.Bottom;
			}

			return 0;
		}
		
		private Reference getPreceedingMessage(Reference activation) {
			IList chainSequence = InteractionModelUtil.GetChainSequence(_diagramReferenceCollection);

			if (chainSequence == null || chainSequence.Count == 0) {
				return null;
			}

			// Prefers the model's predecessor message. Otherwise an activation with chain number n
			// > 0 takes chain entry n - 1, so chain number 3 gives index 2. The result is null for
			// an empty chain or a number of 0 or less.
			Reference predecessor = InteractionModelUtil.GetPredecessorMessage(activation);

			if (predecessor == null) {
				int chainNumber = InteractionModelUtil.GetChainNumber(activation);

				if (chainNumber > 0) {
					predecessor = chainSequence[chainNumber-1] as Reference;
				}
			}

			return predecessor;
		}

		private Reference getContainingReference(Reference predecessor) {
			// A branched message whose source's anchor is a Conditional Block is contained by that
			// block.
			if (InteractionModelUtil.IsBranchedMessage(predecessor)) {
				Reference reference = (predecessor).Source as Reference;
				Object branchingKey = reference.getEntity().getObjectPropertyValue("Anchor_Activation");
				Entity activation = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement((int) branchingKey) as Entity;
				if ("Conditional Block".Equals(activation.getUniqueName().getMetaclass())) {
					Reference ret = _diagramReferenceCollection.FindReferenceForOrigin(activation);
					return ret;
				}
			}
			
			// A message inside an activation is contained by the message leading into that
			// activation, and one directly in a Conditional Block is contained by the block.
			// Anything else is top level and returns null.
			Reference parentRef = predecessor.getParentReference();
			if ("Activation".Equals(parentRef.getUniqueName().getMetaclass())) {
				return InteractionModelUtil.GetPredecessorMessage(parentRef);
			} else if ("Conditional Block".Equals(parentRef.getUniqueName().getMetaclass())) {
				return parentRef;
			}

			return null;
		}
		
		private Reference getDestinationReference(Reference predecessor) {
			return (predecessor).Destination as Reference;
		}

		private Reference getSourceReference(Reference predecessor) {
			return (predecessor).Source as Reference;
		}

		private IShape getDiagramShape(Reference reference) {
			if (reference == null) {
				return null;
			}
			// Looks up the drawn shape by the reference's unique id. A null result, for a null
			// reference or an undrawn element, makes callers skip that element.
			IDiagramElement diagramElement = _diagramService.getDiagramElement(reference.getUniqueName().getID());
			if (diagramElement == null) {
				return null;
			}
			return diagramElement.Shape;
		}

		/// <summary>
		/// Lowest activation bottom over all lifelines; 0 when no activation has a shape.
		/// </summary>
		private int getLastActivationBottom() {
			int lastActivationBottom = 0;
			IList objectRefs = getNotDeletedObjects();
			foreach (Reference tmpObject in objectRefs) {
				int bottom = getLastActivationBottom(tmpObject);
				if (bottom > lastActivationBottom) {
					lastActivationBottom = bottom;
				}
			}
			return lastActivationBottom;
		}

		private int getLastActivationBottom(Reference objectRef) {
			int bottom = 0;
			ReferenceEnumeration children = objectRef.references();
			while (children.hasMoreElements()) {
				Reference child = children.next();
				if (!child.isDeleted() && "Activation".Equals(child.getUniqueName().getMetaclass())) {
					IShape activationShape = getDiagramShape(child);
					if (activationShape != null) {
						int b = activationShape.DisplayBox.Bottom;
						if (b > bottom) {
							bottom = b;
						}
					}
				}
			}
			return bottom;
		}

		/// <summary>
		/// Topmost activation of one lifeline; int.MaxValue when none has a shape.
		/// </summary>
		private int getFirstActivationTop(Reference objectRef) {
			int top = int.MaxValue;
			ReferenceEnumeration children = objectRef.references();
			while (children.hasMoreElements()) {
				Reference child = children.next();
				if (!child.isDeleted() && "Activation".Equals(child.getUniqueName().getMetaclass())) {
					IShape activationShape = getDiagramShape(child);
					if (activationShape != null) {
						int t = activationShape.DisplayBox.Top;
						if (t < top) {
							top = t;
						}
					}
				}
			}
			return top;
		}

		private Reference getObject(Reference message) {
			// The created object is the nearest Object ancestor of the message's destination
			// activation.
			Reference destination = getDestinationReference(message);
			return ModelSearchHelper.FindParentReferenceByMetaclass(destination, "Object");
		}

		private bool isLeftToRight(Rectangle source, Rectangle destination) {
			// Compares only the left X, so equal X counts as right to left.
			return source.X < destination.X;
		}

		private bool isLeftToRight(Reference message) {
			ILinkShape messageShape = getDiagramShape(message) as ILinkShape;
			return messageShape.SourcePoint.X < messageShape.DestinationPoint.X;
		}

		private void storePosition(Reference reference) {
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				ILinkShape messageShape = getDiagramShape(reference) as ILinkShape;
				if (messageShape != null) {
					_yPositions[reference] = isRecursive(reference) ? messageShape.SourcePoint.Y : messageShape.SourcePoint.Y;
				}
			} else {
				IShape shape = getDiagramShape(reference);
				if (shape != null) {
					_yPositions[reference] = shape.DisplayBox;
				}
			}
		}

		private int getStoredY(Reference reference) {
			if (!_yPositions.Contains(reference)) {
				storePosition(reference);
			}
			if ("Message Link".Equals(reference.getUniqueName().getMetaclass())) {
				// Message entries are unboxed as int, and all others are read as the top of the
				// cached Rectangle.
				return (int)_yPositions[reference];
			}
			return ((Rectangle)_yPositions[reference]).Top;
		}

		private Rectangle getStoredBox(Reference reference) {
			if (!_yPositions.Contains(reference)) {
				storePosition(reference);
			}
			return (Rectangle)_yPositions[reference];
		}

		private bool isRecursive(Reference message) {
			Reference source = (message).Source as Reference;
			Reference destination = (message).Destination as Reference;
			// A message is recursive when its destination activation's parent is the source
			// activation itself.
			return source == destination.getParentReference();
		}
		
		private bool isBranchingMessage(Entity message) {
			// A message is branching exactly when it carries a branchingAnchorUid property.
			return !(message.getPropertyValue("branchingAnchorUid") == null);
		}
		
		private bool isBranchingMessage(Reference message) {
			return isBranchingMessage(message.getEntity());
		}
		
		/// <summary>
		/// These flags are strings that count as set only when equal to bool.TrueString; null or
		/// any other text means false.
		/// </summary>
		private bool isConstructed(Element element) {
			Entity ent = InteractionModelUtil.GetEntity(element);
			string constructed = ent.getPropertyValue("Constructed");
			return bool.TrueString.Equals(constructed);
		}

		private bool isDestructed(Element element) {
			Entity ent = InteractionModelUtil.GetEntity(element);
			string destructed = ent.getPropertyValue("Destructed");
			return bool.TrueString.Equals(destructed);
		}

		private bool isCreation(Element element) {
			Entity ent = InteractionModelUtil.GetEntity(element);
			string creation = ent.getPropertyValue("Creation");
			return bool.TrueString.Equals(creation);
		}

		private bool isNonatomicDelivery(Element element) {
			Entity ent = InteractionModelUtil.GetEntity(element);
			string nad = ent.getPropertyValue("NonatomicDelivery");
			return bool.TrueString.Equals(nad);
		}
	}
}
