/*
 * Keeps a sequence diagram's shapes stacked, spaced and aligned after each edit. Each public
 * handler reads a shape's new position from the drawing surface and compares it with the position
 * cached in the elements table. It shifts the affected block and everything nested under it by the
 * difference, then revalidates upward through parent blocks until the top-level chain is restacked
 * and every lifeline reaches the new bottom. A block is either a message link, whose vertical
 * extent is its destination activation, or a conditional block, whose extent is its own shape.
 * optimizeAll instead repacks every object and block from scratch with fixed gaps. The cached
 * position must be the old one when a handler runs, because offsets are computed against it;
 * updateElements refreshes it after each move.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DrawingSurface.Shapes.Link;
using Elrevia.Together.DrawingSurface.Shapes.Node;
using Elrevia.Together.DrawingSurface;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.Layout {

  public class SequenceLayout
  {
    /// <summary>
    /// Y at which object heads sit unless the object is created by a message.
    /// </summary>
    private const int topDiagramInset = 20;
    /// <summary>
    /// Left margin of the first object and the horizontal space kept between neighbouring objects.
    /// </summary>
    private const int hObjectGap = 20;
    /// <summary>
    /// Vertical space between stacked blocks. It is also reused as the horizontal indent of arrow
    /// ends from an activation's left edge and as the extra drop of a non-atomic delivery.
    /// </summary>
    private const int vActivationGap = 15;
    /// <summary>
    /// How far lifelines extend below the lowest activation or block.
    /// </summary>
    private const int vObjectRemainder = 50;
    private const int branchOffset = 20;
    /// <summary>
    /// Y at which the first top-level block starts when the diagram is restacked.
    /// </summary>
    private int globalY = 105;
    /// <summary>
    /// Extra drop of a constructor message's destination activation below its arrow.
    /// </summary>
    private int halfHead = 35;
    /// <summary>
    /// Surface on which shapes are looked up by element ID.
    /// </summary>
    private IDiagramDrawing myDS;
    /// <summary>
    /// Diagram reference: its references are the objects, and its Chain_Sequence property lists the
    /// top-level blocks.
    /// </summary>
    private ReferenceCollection myRC;

    // element -> ... maps that support validation belongings
    //   - for messages: Integer for Yc
    //   - for all other elements: Rectangle bounds
    private Hashtable elements = new Hashtable();

    /// <summary>
    /// Only caches the surface and its diagram reference; no layout happens until a handler is
    /// called.
    /// </summary>
    public SequenceLayout(IDiagramDrawing ds)
    {
      collectObjects(ds);
    }

    private void collectObjects(IDiagramDrawing ds)
    {
      myDS = ds;
      myRC = ds.DiagramReference;
    }

    /// <summary>
    /// The position is cached before validation, so getBlockPosition reads the new message's own Y.
    /// The block is packed vertically first, then its endpoints and nested messages get their X
    /// from the activations.
    /// </summary>
    public void messageAdded(Reference block)
    {
      updateElements(block);
      validateBlock(block);
      validateBlockByX(block);
    }

    /// <summary>
    /// Offset is the arrow's current source Y minus the cached Y. For example, cached 200 and
    /// dragged to 230 gives 30, which moves the destination activation and every nested block down
    /// 30 before the packing is revalidated.
    /// </summary>
    public void messageReshaped(Reference block)
    {
      if (block == null || block.isDeleted())
        return;

      ILinkShape s = getShapeForReference(block) as ILinkShape;
      int oldYPos = getBlockPosition(block);
      int offset = s.SourcePoint.Y - oldYPos;
      if (offset != 0)
      {
        offsetBlock(block, offset);
      }

      validateBlock(block);
    }

    /// <summary>
    /// Re-routes the new return arrow from the bottom of its source activation.
    /// </summary>
    public void returnAdded(Reference ret)
    {
      validateReturn(ret);
    }

    public void returnReshaped(Reference ret)
    {
    }

    /// <summary>
    /// Overlapping objects are pushed right first; then only the new object is resized against the
    /// current lowest activation.
    /// </summary>
    public void objectAdded(Reference obj)
    {
      if (obj == null || obj.isDeleted())
        return;

      validateObjectPlacement();
      adjustObject(obj);
    }

    /// <summary>
    /// After an object moves, every lifeline is resized and every message's X is recomputed,
    /// because activations may have moved sideways.
    /// </summary>
    public void objectReshaped(Reference obj)
    {
      if (obj == null || obj.isDeleted())
        return;

      validateObjectPlacement();
      adjustObjects();
      validateBlocksByX();
    }

    /// <summary>
    /// Only caches the bounds, so a later reshape has a baseline to compare against.
    /// </summary>
    public void activationAdded(Reference activation)
    {
      updateElements(activation);
     }

    /// <summary>
    /// Only a vertical move is propagated: the whole block that owns the activation is shifted by
    /// the Y difference and then revalidated. A pure resize with an unchanged Y only revalidates.
    /// </summary>
    public void activationReshaped(Reference activation)
    {
      IShape s = getShapeForReference(activation);
      Rectangle oldBounds = getActivationBounds(activation);
      if (s.DisplayBox.Equals(oldBounds))
        return;

      int off = s.Y - oldBounds.Y;
      Reference block = getBlockByActivation(activation);
      if (off != 0)
      {
        offsetBlock(block, off);
      }

      validateBlock(block);
    }

    /// <summary>
    /// Revalidating the enclosing block grows it, and the chain above it, to contain the statement.
    /// </summary>
    public void statementAdded(Reference statement)
    {
      validateParentBlock(statement);
    }

    /// <summary>
    /// A statement is its own block. Its cached bounds come from getActivationBounds, which serves
    /// any non-message element.
    /// </summary>
    public void statementReshaped(Reference statement)
    {
      Reference block = statement;
      IShape s = getShapeForReference(statement);
      Rectangle r = getActivationBounds(statement);
      int off = s.Y - r.Y;
      if (off != 0)
      {
        offsetBlock(block, off);
      }

      validateParentBlock(block);
    }

    /// <summary>
    /// Places objects left to right, restacks every block top-down from globalY, then ends all
    /// lifelines vObjectRemainder below the returned Y. That Y already includes one trailing
    /// vActivationGap.
    /// </summary>
    public void optimizeAll()
    {
      IList objects = getXSortedObjects();
      layoutObjects(objects);

      int bottom = this.optimizeDiagram();
      adjustObjects(objects, bottom + vObjectRemainder);
    }

    /// <summary>
    /// Dispatches on metaclass and returns the Y just below the laid-out block.
    /// </summary>
    private int optimizeBlock(Reference block, int yPos)
    {
      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
        return optimizeMsgBlock(block, yPos);
      else
        return optimizeStmtBlock(block, yPos);
    }

    /// <summary>
    /// Puts the arrow at yPos and moves the destination activation to yPos, lowered by halfHead for
    /// a constructor and by vActivationGap for non-atomic delivery. Children are laid out
    /// recursively below it. For example, at yPos 105 with no children the activation spans 105 to
    /// 130 and 130 is returned. With one leaf child the child sits at 120 and ends at 145, so the
    /// activation ends at 160 with height 55.
    /// </summary>
    private int optimizeMsgBlock(Reference block, int yPos)
    {
      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      if (s == null)
        return yPos;

      // A chain message or branched message owns its source activation, which is moved to the
      // arrow's Y and stretched to the same bottom.
      bool chained = (InteractionModelUtil.IsChainMessage(block) || this.IsMessageBranched(block));
      Reference pred = getMessagePredecessor(block);
      INodeShape ps = getShapeForReference(pred) as INodeShape;
      Reference succ = getMessageSuccessor(block);
      INodeShape ss = getShapeForReference(succ) as INodeShape;

      bool construction = this.messageCallConstructor(block);
      bool nonAtomicDelivery = this.messageNADelivery(block);

      // Endpoints are set before the activations move, using their current horizontal bounds.
      setBlockEndPoints(block, yPos, ps.DisplayBox, ss.DisplayBox, nonAtomicDelivery, construction);
      if (chained)
        ps.Location = new Point(ps.Location.X, yPos);

      if (construction)
        yPos += halfHead;

      if (nonAtomicDelivery)
        yPos += vActivationGap;

      ss.Location = new Point(ss.Location.X, yPos);

      IList sub = getSubBlocks(succ);
      if (sub.Count > 0)
      {
        yPos += vActivationGap;
        foreach (Reference r in sub)
        {
          yPos = optimizeBlock(r, yPos);
          yPos += vActivationGap;
        }
        // The activation is sized to enclose all children plus one trailing gap; a leaf activation
        // gets a fixed height of 25.
        ss.Size = new Size(ss.Size.Width, yPos - ss.Location.Y);
      }
      else
      {
        ss.Size = new Size(ss.Size.Width, 25);
        yPos += ss.Size.Height;
      }

      if (chained)
        ps.Size = new Size(ps.Size.Width, yPos - ps.Location.Y);

      // The return is routed only after the activation's height is final, since the return's Y
      // comes from that bottom.
      if (InteractionModelUtil.HasReturnLink(block))
      {
        validateReturn(InteractionModelUtil.FindReturnLink(block));
      }

      // The cache is refreshed so later reshapes are measured from the optimized positions.
      updateElements(succ);

      if (chained)
        updateElements(pred);

      return yPos;
    }

    /// <summary>
    /// Same stacking as a message block, but without an arrow: the shape itself is the container.
    /// </summary>
    private int optimizeStmtBlock(Reference block, int yPos)
    {
      INodeShape s = getShapeForReference(block) as INodeShape;
      if (s == null)
        return yPos;

      s.Location = new Point(s.Location.X, yPos);

      IList sub = getSubBlocks(block);
      if (sub.Count > 0)
      {
        yPos += vActivationGap;
        foreach (Reference r in sub)
        {
          yPos = optimizeBlock(r, yPos);
          yPos += vActivationGap;
        }
        s.Size = new Size(s.Size.Width, yPos - s.Location.Y);
      }
      else
      {
        s.Size = new Size(s.Size.Width, 25);
        yPos += s.Size.Height;
      }

      updateElements(block);

      return yPos;
    }
 
    /// <summary>
    /// Stacks the Chain_Sequence blocks from globalY with vActivationGap between them, then
    /// stretches source activations that own branches. Returns the Y after the last trailing gap.
    /// </summary>
    private int optimizeDiagram()
    {
      int yPos = globalY;

      IList mainBlocks = getMainBlocks();
      foreach (Reference block in mainBlocks)
      {
        yPos = optimizeBlock(block, yPos);
        yPos += vActivationGap;
      }

      validateChainPredecessors(mainBlocks);

      return yPos;
    }
 
    /// <summary>
    /// Places objects in the given order along the top. For example, widths of 100 give X values
    /// 20, 140 and 260.
    /// </summary>
    private void layoutObjects(IList objects)
    {
      int xPos = hObjectGap;
      INodeShape s;
      foreach (Reference obj in objects)
      {
        s = getShapeForReference(obj) as INodeShape;
        if (s == null)
          continue;

        s.Location = new Point(xPos, topDiagramInset);
        xPos += s.Size.Width + hObjectGap;
      }
    }
 
    /// <summary>
    /// Gives every listed object the same lifeline bottom, except where construction or destruction
    /// overrides it.
    /// </summary>
    private void adjustObjects(IList objects, int bottom)
    {
      foreach (Reference obj in objects)
      {
        this.adjustObject(obj, bottom);
      }
    }
 
    /// <summary>
    /// Null or deleted blocks are ignored; otherwise dispatches on metaclass.
    /// </summary>
    private void validateBlock(Reference block)
    {
      if (block == null || block.isDeleted())
        return;

      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
        validateMsgBlock(block);
      else
        validateStmtBlock(block);
    }

    /// <summary>
    /// Unlike the optimize pass, children are only pushed down when they overlap and never pulled
    /// up, and the activation only grows. The last step revalidates the parent, so a change ripples
    /// up to validateDiagram.
    /// </summary>
    private void validateMsgBlock(Reference block)
    {
      if (block == null || block.isDeleted())
        return;

      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      if (s == null)
        return;

      bool chained = (InteractionModelUtil.IsChainMessage(block) || this.IsMessageBranched(block));

      Reference succ = getMessageSuccessor(block);
      NodeShape ss = getShapeForReference(succ) as NodeShape;
      Reference pred = getMessagePredecessor(block);
      NodeShape ps = getShapeForReference(pred) as NodeShape;

      bool construction = this.messageCallConstructor(block);
      bool nonAtomicDelivery = this.messageNADelivery(block);

      // Uses the cached Y, which callers refresh through updateElements or offsetBlock before this
      // point.
      int yPos = getBlockPosition(block);

      setBlockEndPoints(block, yPos, ps.DisplayBox, ss.DisplayBox, nonAtomicDelivery, construction);
      if (chained)
        ps.Location = new Point(ps.Location.X, yPos);

      if (construction)
        yPos += halfHead;

      if (nonAtomicDelivery)
        yPos += vActivationGap;

      ss.Location = new Point(ss.Location.X, yPos);

      IList sub = getSubBlocks(succ);
      if (sub.Count > 0)
      {
        yPos += vActivationGap;
        // A child cached at 100 when 120 is required is offset by 20; a child already at 130
        // stays. The next child must start vActivationGap below this child's bottom.
        int oldYPos, off, diagramHeight;
        foreach (Reference r in sub)
        {
          oldYPos = getBlockPosition(r);
          off = yPos - oldYPos;
          if (off > 0)
            this.offsetBlock(r, off);
  
          yPos = getBlockBottom(r) + vActivationGap;
        }

        // The activation is enlarged only when the children need more room; it never shrinks here.
        diagramHeight = yPos - ss.Location.Y;
        if (diagramHeight > ss.Size.Height)
          ss.Size = new Size(ss.Size.Width, yPos - ss.Location.Y);
      }

      // A chained source activation ends where the destination activation ends.
      if (chained)
        ps.Size = new Size(ps.Size.Width, ss.DisplayBox.Bottom - ps.Y);

      updateElements(succ);
      if (chained)
        updateElements(pred);

      // Returns are re-routed before the parent is revalidated, since the parent pass may move
      // this block again.
      validateRelatedReturnLinks(block);
      validateParentBlock(block);
    }

    /// <summary>
    /// For a branched message, the anchor message's return and the returns of all messages in the
    /// anchor source's branches are re-routed, because their Y depends on the lowest branch.
    /// Otherwise only this message's own return is re-routed.
    /// </summary>
    private void validateRelatedReturnLinks(Reference block)
    {
      // Holds the unique ID string of the message this one branches from.
      object anchorUID = block.getEntity().getPropertyValue("@branchingAnchorUid");
      if (anchorUID != null)
      {
        Entity anchorMsg = block.getModel().findElement((string)anchorUID) as Entity;
        Reference rAnchor = myRC.FindReferenceForOrigin(anchorMsg);
        if (rAnchor != null)
        {
          if (InteractionModelUtil.HasReturnLink(rAnchor))
            validateReturn(InteractionModelUtil.FindReturnLink(rAnchor));
        } // if rAnchor != null

        // The anchor message's source activation lists its branches in Branched_Activations.
        Entity activation = anchorMsg.Source as Entity;
        IList branches = activation.getObjectPropertyValue("Branched_Activations") as IList;
        if (branches != null)
        {
          foreach (Entity branch in branches)
          {
            EntityEnumeration en = branch.childEntities();
            while (en.hasMoreElements())
            {
              Entity brMsg = en.next();
              if ("Message Link".Equals(brMsg.getUniqueName().getMetaclass()))
              {
                Reference rBrMsg = myRC.FindReferenceForOrigin(brMsg);
                if (rBrMsg != null)
                {
                  if (InteractionModelUtil.HasReturnLink(rBrMsg))
                  validateReturn(InteractionModelUtil.FindReturnLink(rBrMsg));
                } // if rBrMsg != null
              } // if metaclass == message
            } // while subblocks (branched messages)
          } // foreach branch
        } // if branches != null
      }
      else if (InteractionModelUtil.HasReturnLink(block))
      {
        validateReturn(InteractionModelUtil.FindReturnLink(block));
      }
    }
 
    /// <summary>
    /// Same push-down-and-grow rule as validateMsgBlock, applied to the conditional block's own
    /// shape, then continues to the parent.
    /// </summary>
    private void validateStmtBlock(Reference block)
    {
      if (block == null || block.isDeleted())
        return;

      int yPos = getBlockPosition(block);
      INodeShape s = getShapeForReference(block) as INodeShape;
      if (s == null)
        return;

      IList sub = getSubBlocks(block);
      if (sub.Count > 0)
      {
        yPos += vActivationGap;
        IShape shape;
        int oldYPos, off;
        foreach (Reference r in sub)
        {
          shape = getShapeForReference(r);
          oldYPos = getBlockPosition(r);
          off = yPos - oldYPos;
          if (off > 0)
            this.offsetBlock(r, off);
  
          yPos = getBlockBottom(r) + vActivationGap;
        }
      }

      // Without children, yPos is still the block's top, so the height check cannot shrink it.
      int diagramHeight = yPos - s.Location.Y;
      if (diagramHeight > s.Size.Height)
        s.Size = new Size(s.Size.Width, yPos - s.Location.Y);

      updateElements(block);

      validateParentBlock(block);
    }
 
    /// <summary>
    /// Routes a return as a four-point polyline from its source activation back to its destination.
    /// It ends at the lower of the source's bottom and the bottom of any branches belonging to the
    /// called message.
    /// </summary>
    private void validateReturn(Reference ret)
    {
      if (ret.isDeleted())
        return;

      ILinkShape s = getShapeForReference(ret) as ILinkShape;
      if (s == null)
        return;
      
      Reference source = ret.Source as Reference;
      Reference dest = ret.Destination as Reference;

      INodeShape srcShape = getShapeForReference(source) as INodeShape;
      INodeShape destShape = getShapeForReference(dest) as INodeShape;

      Rectangle destBounds = destShape.DisplayBox;
      Rectangle srcBounds = srcShape.DisplayBox;

      int srcBottom = srcBounds.Bottom;
      INodeShape brShape = null;

      Entity calledMsg = InteractionModelUtil.GetMessageForReturn(ret).getEntity();

      // Bottom of the destination's branches started by the called message; 0 means there are
      // none.
      int bottom = this.getBranchedActivationsBottom(dest.getEntity(), calledMsg);
      if (bottom > 0)
      {
        srcBottom = (srcBottom > bottom) ? srcBottom : bottom;
      }
      else
      {
        // When the destination is itself a branch, Anchor_Activation holds the integer element ID
        // of the activation it branched from. The return then ends on that anchor's X, below all
        // of the anchor's branches.
        object anchorUID = dest.getEntity().getObjectPropertyValue("Anchor_Activation");
        if (anchorUID != null)
        {
          Entity anchorActivation = dest.getModel().findElement((int)anchorUID) as Entity;
          Reference rAnchorActivation = this.myRC.FindReferenceForOrigin(anchorActivation);
          brShape = getShapeForReference(rAnchorActivation) as INodeShape;
          int bb = getBranchedActivationsBottom(anchorActivation, null);
          srcBottom = (srcBottom > bb) ? srcBottom : bb;
        }
      }
      // A self return loops out to the right. With source left 200, bottom 300 and no branches,
      // the points are (215,290), (238,290), (238,300) and (destination left + 15, 300).
      bool self = this.IsMessageSelf(InteractionModelUtil.GetMessageForReturn(ret));
      Point[] newPoints = null;
      if (self)
      {
        int xSrc = srcBounds.Left + vActivationGap;
        int ySrc = (srcBounds.Bottom > 0) ? (srcBounds.Bottom - 10) : s.SourcePoint.Y;
        int xDst = (brShape != null) ? (brShape.X + vActivationGap) : (destBounds.Left + vActivationGap);
        int yDst = (srcBottom > 0) ? srcBottom : s.DestinationPoint.Y;

        newPoints = new Point[4];
        newPoints[0] = new Point(xSrc, ySrc);
        newPoints[1] = new Point(xSrc + 23, ySrc);
        newPoints[2] = new Point(xSrc + 23, (bottom > 0) ? yDst : ySrc + 10);
        newPoints[3] = new Point(xDst, yDst);
      }
      else
      {
        // For left to right, the start moves 15 inside the source, bends 20 out from it and 35
        // before the destination. For example, source left 300 and destination left 100 (right to
        // left) give (300,y1), (280,y1), (150,y2), (115,y2).
        int xSrc = srcBounds.Left;
        int ySrc = (srcBounds.Bottom > 0) ? srcBounds.Bottom : s.SourcePoint.Y;
        int xDst = (brShape != null) ? brShape.X : destBounds.Left;
        int yDst = (srcBottom > 0) ? srcBottom : s.DestinationPoint.Y;

        Point q = Point.Empty;
        Point p = Point.Empty;
        if (fromLeftToRight(srcBounds, destBounds))
        {
          xSrc += vActivationGap;
          q = new Point(xSrc + 20, ySrc);
          p = new Point(xDst - 35, yDst);
        }
        else
        {
          xDst += vActivationGap;
          q = new Point(xSrc - 20, ySrc);
          p = new Point(xDst + 35, yDst);
        }

        newPoints = new Point[4];
        newPoints[0] = new Point(xSrc, ySrc);
        newPoints[1] = q;
        newPoints[2] = p;
        newPoints[3] = new Point(xDst, yDst);
      }
      s.setPoints(newPoints);
      s.updateLabelPositions();
    }
 
    /// <summary>
    /// Returns the lowest bottom among the anchor's branched activations, or 0 when there are none.
    /// Within each branch, only the first message branching from anchorMessage decides; a null
    /// anchorMessage accepts any message.
    /// </summary>
    private int getBranchedActivationsBottom(Entity anchorActivation, Entity anchorMessage)
    {
      int bottom = 0;
      IList branches = anchorActivation.getObjectPropertyValue("Branched_Activations") as IList;
      if (branches != null)
      {
        foreach (Entity branch in branches)
        {
          EntityEnumeration en = branch.childEntities();
          while (en.hasMoreElements())
          {
            Entity brMsg = en.next();
            if ("Message Link".Equals(brMsg.getUniqueName().getMetaclass()))
            {
              string br = (string)brMsg.getPropertyValue("@branchingAnchorUid");
              // The branch message stores its anchor's UIN as a string, so the comparison is on
              // that string.
              if (anchorMessage == null || anchorMessage.getUniqueName().getUin().Equals(br))
              {
                Reference rBranch = myRC.FindReferenceForOrigin(branch);
                if (rBranch == null)
                  break;

                INodeShape s = getShapeForReference(rBranch) as INodeShape;
                if (s == null)
                  break;

                // break leaves only the current branch; the maximum is still carried across
                // branches.
                if (s.DisplayBox.Bottom <= bottom)
                  break;

                bottom = s.DisplayBox.Bottom;
                break;
              } // if anchor UID == block UID
            } // if metaclass == message
          } // while subblocks (branched messages)
        } // foreach branch
      } // if branches != null

      return bottom;
    }

    /// <summary>
    /// A block without a parent is top-level, so the whole diagram is revalidated instead.
    /// </summary>
    private void validateParentBlock(Reference block)
    {
      Reference parent = this.getParentBlock(block);
      if (parent != null)
        this.validateBlock(parent);
      else
        this.validateDiagram();
    }

    /// <summary>
    /// Pushes top-level blocks down where they overlap, never up, and stretches owners of branches.
    /// Then ends lifelines 50 below the last bottom. For example, a last bottom of 400 leaves yPos
    /// at 415; after the gap is removed, lifelines end at 450.
    /// </summary>
    public void validateDiagram()
    {
      int yPos = globalY;

      int oldYPos, off;
      IList mainBlocks = getMainBlocks();
      foreach (Reference block in mainBlocks)
      {
        if (block == null || block.isDeleted())
          continue;

        oldYPos = getBlockPosition(block);
        off = yPos - oldYPos;
        if (off > 0)
          offsetBlock(block, off);
        
        yPos = getBlockBottom(block) + vActivationGap;
      }

      validateChainPredecessors(mainBlocks);

      yPos -= vActivationGap;

      adjustObjects(getObjects(), yPos + vObjectRemainder);
    }

    /// <summary>
    /// For each top-level message whose source activation has branches started by it, the source
    /// activation is stretched to the lower of the branch bottom and the destination's bottom. bb
    /// of 0 leaves it untouched.
    /// </summary>
    private void validateChainPredecessors(IList mainBlocks)
    {
      foreach (Reference block in mainBlocks)
      {
        if (block == null || block.isDeleted())
          continue;

        Reference pred = (block.Source) as Reference;
        INodeShape predShape = getShapeForReference(pred) as INodeShape;
        Reference succ = block.Destination as Reference;
        INodeShape succShape = getShapeForReference(succ) as INodeShape;
        int bb = getBranchedActivationsBottom(pred.getEntity(), block.getEntity());
        int max = (bb > succShape.DisplayBox.Bottom) ? bb : succShape.DisplayBox.Bottom;
        if (predShape != null && bb > 0)
        {
          predShape.Size = new Size(predShape.Size.Width, max - predShape.Location.Y);
        }
      }
    }

    /// <summary>
    /// Sweeps the objects left to right and moves right any object that starts closer than
    /// hObjectGap to the previous one. Objects are never moved left.
    /// </summary>
    private void validateObjectPlacement()
    {
      int minX = hObjectGap;

      IList objects = getXSortedObjects();
      INodeShape s;
      Rectangle r;

      foreach (Reference obj in objects)
      {
        s = getShapeForReference(obj) as INodeShape;
        if (s == null)
          continue;

        r = s.DisplayBox;
        if (r.X < minX)
          s.Location = new Point(minX, r.Y);

        minX = s.DisplayBox.Right + hObjectGap;
      }
    }
 
    /// <summary>
    /// Insertion sort by X: each object goes before the first already placed one at the same or
    /// greater X. An object without a shape goes to the front, and one whose Y is 0 goes to the
    /// end.
    /// </summary>
    private IList getXSortedObjects()
    {
      IList objects = new ArrayList();
      IList objs = getObjects();
      foreach (Reference os in objs)
      {
        INodeShape s = getShapeForReference(os) as INodeShape;
        int i = 0;
        INodeShape shape;
        for (i = 0; i < objects.Count; i++)
        {
          if (s == null)
            break;

          shape = getShapeForReference(objects[i] as Reference) as INodeShape;
          if (s.Location.Y != 0 && s.Location.X <= shape.Location.X)
            break;
        }

        objects.Insert(i, os);
      }
      return objects;
    }

    /// <summary>
    /// Resizes each visible object against the current lowest activation.
    /// </summary>
    private void adjustObjects()
    {
      IList objects = getObjects();
      foreach (Reference r in objects)
      {
        this.adjustObject(r);
      }
    }
 
    /// <summary>
    /// The lifeline reaches 50 below the lowest activation of any object, and at least 140. With no
    /// activations, 0 + 50 is raised to 140.
    /// </summary>
    private void adjustObject(Reference obj)
    {
      int minBottom = 140;
      int bottom = getActivationsBottom() + vObjectRemainder;
      if (bottom < minBottom)
        bottom = minBottom;
      this.adjustObject(obj, bottom);
    }

    /// <summary>
    /// A constructed object's head is placed 70 above its first activation; a destroyed object ends
    /// 10 below its last activation. Events stay locked between willChange and changed so the move
    /// and resize are applied together.
    /// </summary>
    private void adjustObject(Reference obj, int bottom)
    {
      SequenceObjectShape s = getShapeForReference(obj) as SequenceObjectShape;
      if (s == null)
        return;

      s.willChange();
      s.EventsLocked = true;

      int top = (objectConstructed(obj))
        ? getObjectActivationTop(obj) - 70
        : topDiagramInset;

      s.Location = new Point(s.Location.X, top);

      int yBottom = (objectDestructed(obj))
        ? getObjectActivationBottom(obj) + 10
        : bottom;

      s.Size = new Size(s.Size.Width, yBottom - top);

      s.EventsLocked = false;
      s.changed();
    }

    /// <summary>
    /// Collects the message links and conditional blocks referenced directly by an activation or
    /// statement, plus messages found in its branched activations. The result is sorted by
    /// RefOrderSorter so stacking follows model order.
    /// </summary>
    private IList getSubBlocks(Reference actOrStmt)
    {
      ArrayList blocks       = new ArrayList();
      ReferenceEnumeration en = actOrStmt.references();
      Reference block;
      string mClass;
      while (en.hasMoreElements())
      {
        block    = en.next();
        mClass   = block.getUniqueName().getMetaclass();
        if (block.isDeleted())
          continue;

        if ("Message Link".Equals(mClass)
            || "Conditional Block".Equals(mClass))
        {
          blocks.Add(block);
        }
      }

      // add branched activation's blocks
      IList br = actOrStmt.getEntity().getObjectPropertyValue("Branched_Activations") as IList;
      if (br != null)
      {
        foreach (Entity act in br)
        {
          EntityEnumeration eo = act.childEntities();
          while (eo.hasMoreElements())
          {
            Entity msg = eo.next();
            if ("Message Link".Equals(msg.getUniqueName().getMetaclass()))
            {
              Reference rBrMsg = myRC.FindReferenceForOrigin(msg);
              if (rBrMsg != null)
                blocks.Add(rBrMsg);
            } // if message link
          } // foreach subentity of branched activation - should be message
        } // foreach branch
      } // if branches

      if (blocks.Count > 1)
        blocks.Sort(new RefOrderSorter());
        
      return blocks;
    }

    /// <summary>
    /// Never returns null; a diagram without a Chain_Sequence yields an empty list.
    /// </summary>
    private IList getMainBlocks()
    {
      ArrayList blocks = this.myRC.getObjectPropertyValue("Chain_Sequence") as ArrayList;
      if (blocks == null)
        return new ArrayList();
      else
        return blocks;
    }

    /// <summary>
    /// Keeps references of metaclass Object that are not deleted and whose $hidden property is not
    /// the string "True".
    /// </summary>
    private IList getObjects()
    {
      ArrayList objects             = new ArrayList();
      ReferenceEnumeration en = this.myRC.references();
      while (en.hasMoreElements())
      {
        Reference os  = en.next();
        string mClass = os.getUniqueName().getMetaclass();
        if (os != null && !os.isDeleted() && mClass != null
          && mClass.Equals("Object")
          && !Boolean.TrueString.Equals(os.getPropertyValue("$hidden")))
        {
          objects.Add(os);
        }
      }

      return objects;
    }

    /// <summary>
    /// A message moves with its activation subtree, and a conditional block moves with its
    /// contents.
    /// </summary>
    private void offsetBlock(Reference block, int offset)
    {
      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
        this.offsetMsgBlock(block, offset);
      else
        this.offsetStmtBlock(block, offset);
    }

    /// <summary>
    /// Shifts the arrow and its destination activation by offset without resizing, then shifts
    /// every nested block by the same amount. The whole subtree moves rigidly and its internal
    /// spacing is kept.
    /// </summary>
    private void offsetMsgBlock(Reference block, int offset)
    {
      if (block == null || block.isDeleted())
        return;

      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      if (s == null)
        return;

      bool chained = (InteractionModelUtil.IsChainMessage(block) || this.IsMessageBranched(block));

      Reference succ = getMessageSuccessor(block);
      NodeShape ss = getShapeForReference(succ) as NodeShape;
      Reference pred = getMessagePredecessor(block);
      NodeShape ps = getShapeForReference(pred) as NodeShape;

      bool construction = this.messageCallConstructor(block);
      bool nonAtomicDelivery = this.messageNADelivery(block);

      // New Y is the cached Y plus offset. setBlockEndPoints refreshes the cache, so repeated
      // offsets stay consistent.
      int yPos = getBlockPosition(block) + offset;

      setBlockEndPoints(block, yPos, ps.DisplayBox, ss.DisplayBox, nonAtomicDelivery, construction);
      if (chained)
        ps.Location = new Point(ps.Location.X, yPos);

      if (construction)
        yPos += halfHead;

      if (nonAtomicDelivery)
        yPos += vActivationGap;

      ss.Location = new Point(ss.Location.X, yPos);

      IList sub = getSubBlocks(succ);
      foreach (Reference r in sub)
      {
        this.offsetBlock(r, offset);
      }

      validateRelatedReturnLinks(block);

      updateElements(succ);

      if (chained)
        updateElements(pred);
    }

    /// <summary>
    /// Moves the conditional block's shape and all its nested blocks by the same offset, then
    /// refreshes its cached bounds.
    /// </summary>
    private void offsetStmtBlock(Reference block, int offset)
    {
      if (block == null || block.isDeleted())
        return;

      int yPos = getBlockPosition(block) + offset;
      INodeShape s = getShapeForReference(block) as INodeShape;
      s.Location = new Point(s.Location.X, yPos);

      IList sub = getSubBlocks(block);
      foreach (Reference r in sub)
      {
        this.offsetBlock(r, offset);
      }

      updateElements(block);
    }
 
    /// <summary>
    /// Reads the arrow's Y straight from the shape rather than from the cache.
    /// </summary>
    private int getActualBlockPosition(Reference block)
    {
      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      return s.SourcePoint.Y;
    }
 
    /// <summary>
    /// Recomputes arrow X positions for every top-level block and, recursively, for nested
    /// messages.
    /// </summary>
    private void validateBlocksByX()
    {
      IList mainBlocks = this.getMainBlocks();
      foreach (Reference block in mainBlocks)
      {
        validateBlockByX(block);
      }
    }

    /// <summary>
    /// Changes only horizontal endpoints and keeps each arrow's current Y. It then re-routes the
    /// return and recurses into the messages of the destination activation.
    /// </summary>
    private void validateBlockByX(Reference block)
    {
      if (block == null || block.isDeleted())
        return;

      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      if (s == null && "Message Link".Equals(block.getUniqueName().getMetaclass()))
        return;
      
      IList subBlocks = null;
      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
      {
        IShape ps = getShapeForReference(getMessagePredecessor(block));
        Reference succ = getMessageSuccessor(block);
        IShape ss = getShapeForReference(succ);

        bool construction = this.messageCallConstructor(block);

        setBlockXPoints(block, ps.DisplayBox, ss.DisplayBox, false, construction);
        if (InteractionModelUtil.HasReturnLink(block))
        {
          validateReturn(InteractionModelUtil.FindReturnLink(block));
        }

        subBlocks = InteractionModelUtil.CollectMessagesFromActivation(succ);
      }
      else
        subBlocks = InteractionModelUtil.CollectMessagesFromActivation(block);

      foreach (Reference b in subBlocks)
      {
        validateBlockByX(b);
      }
    }

    /// <summary>
    /// Rebuilds the arrow at yPos; a negative yPos keeps the existing Ys. A non-self arrow runs
    /// from the source's left edge to the destination's left edge, moved 15 inward on the side it
    /// leaves. For example, source left 100, destination left 300 and yPos 200 give (115,200) to
    /// (300,200); with non-atomic delivery the end drops to 215. A constructor arrow ends at the
    /// created object's near edge instead.
    /// </summary>
    private void setBlockEndPoints(Reference block,
      int yPos, Rectangle predBounds, Rectangle succBounds,
      bool nonAtomicDlv, bool construction)
    {
      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      bool self = this.IsMessageSelf(block);

      if (this.IsMessageBranched(block))
        this.updateBranchConnector(block, s);

      Reference source = block.Source as Reference;
      // The first message of each branch under the source activation gets its connector refreshed,
      // since its anchor may have moved.
      IList acts = source.getObjectPropertyValue("Branched_Activations") as IList;
      if (acts != null)
      {
        foreach (Reference act in acts)
        {
          IList subMsgs = InteractionModelUtil.CollectMessagesFromActivation(act);
          this.updateBranchConnector(subMsgs[0] as Reference, null);
        }
      }

      Point[] newPoints;
      if (self)
      {
        int xSrc = predBounds.Left + vActivationGap;
        // A self message is a 30-wide, 10-tall loop into the nested activation.
        int ySrc = (yPos >= 0) ? yPos : s.SourcePoint.Y;
        int xDst = succBounds.Left + vActivationGap;
        int yDst = (yPos >= 0) ? (yPos + 10) : s.DestinationPoint.Y;
        if (nonAtomicDlv)
          yDst += vActivationGap;

        newPoints = new Point[4];
        newPoints[0] = new Point(xSrc, ySrc);
        newPoints[1] = new Point(xSrc + 30, ySrc);
        newPoints[2] = new Point(xSrc + 30, ySrc + 10);
        newPoints[3] = new Point(xDst, yDst);
        s.setPoints(newPoints);
      }
      else
      {
        int xSrc = predBounds.Left;
        int ySrc = (yPos >= 0) ? yPos : s.SourcePoint.Y;
        int xDst = succBounds.Left;
        int yDst = (yPos >= 0) ? yPos : s.DestinationPoint.Y;
        // For a non-self arrow the non-atomic drop applies only when yPos is above 0.
        if (yPos > 0)
        {
          if (nonAtomicDlv)
            yDst += vActivationGap;
        }

        if (fromLeftToRight(predBounds, succBounds))
        {
          xSrc += vActivationGap;
          if (construction)
          {
            Reference osr = getSuccessorObjectForMessage(block);
            IShape os = getShapeForReference(osr);
            xDst = os.X;
          }
        }
        else
        {
          xDst += vActivationGap;
          if (construction)
          {
            Reference osr = getSuccessorObjectForMessage(block);
            IShape os = getShapeForReference(osr);
            Rectangle rDst = os.DisplayBox;
            xDst = rDst.Right;
          }
        }
        s.setPoints(new Point[] { new Point(xSrc, ySrc), new Point(xDst, yDst) });
      }

      s.updateLabelPositions();

      updateConnectorsOfBranchedBlocks(block);

      // Caches the arrow's new Y so the next reshape is measured from here.
      updateElements(block);
    }

    /// <summary>
    /// Same geometry as setBlockEndPoints but keeps both current Ys, so the cache is left as it is.
    /// </summary>
    private void setBlockXPoints(Reference block,
      Rectangle predBounds, Rectangle succBounds,
      bool nonAtomicDlv, bool construction)
    {
      SMessageLinkShape s = getShapeForReference(block) as SMessageLinkShape;
      bool self = this.IsMessageSelf(block);
      
      if (this.IsMessageBranched(block))
        this.updateBranchConnector(block, s);

      Reference source = block.Source as Reference;
      IList acts = source.getObjectPropertyValue("Branched_Activations") as IList;
      if (acts != null)
      {
        foreach (Reference act in acts)
        {
          IList subMsgs = InteractionModelUtil.CollectMessagesFromActivation(act);
          this.updateBranchConnector(subMsgs[0] as Reference, null);
        }
      }

      Point[] newPoints;
      if (self)
      {
        int xSrc = predBounds.Left + vActivationGap;
        int ySrc = s.SourcePoint.Y;
        int xDst = succBounds.Left + vActivationGap;
        int yDst = s.DestinationPoint.Y;
        if (nonAtomicDlv)
          yDst += vActivationGap;

        newPoints = new Point[4];
        newPoints[0] = new Point(xSrc, ySrc);
        newPoints[1] = new Point(xSrc + 30, ySrc);
        newPoints[2] = new Point(xSrc + 30, ySrc + 10);
        newPoints[3] = new Point(xDst, yDst);
        s.setPoints(newPoints);
      }
      else
      {
        int xSrc = predBounds.Left;
        int ySrc = s.SourcePoint.Y;
        int xDst = succBounds.Left;
        int yDst = s.DestinationPoint.Y;

        if (fromLeftToRight(predBounds, succBounds))
        {
          xSrc += vActivationGap;
          if (construction)
          {
            Reference osr = getSuccessorObjectForMessage(block);
            IShape os = getShapeForReference(osr);
            xDst = os.X;
          }
        }
        else
        {
          xDst += vActivationGap;
          if (construction)
          {
            Reference osr = getSuccessorObjectForMessage(block);
            IShape os = getShapeForReference(osr);
            Rectangle rDst = os.DisplayBox;
            xDst = rDst.Right;
          }
        }
        s.setPoints(new Point[] { new Point(xSrc, ySrc), new Point(xDst, yDst) });
      }

      s.updateLabelPositions();

      updateConnectorsOfBranchedBlocks(block);
    }
 
    /// <summary>
    /// After a message moves, every branch message under its source activation re-reads its anchor
    /// point.
    /// </summary>
    private void updateConnectorsOfBranchedBlocks(Reference block)
    {
      Entity activation = block.getEntity().Source as Entity;
      IList branches = activation.getObjectPropertyValue("Branched_Activations") as IList;
      if (branches != null)
      {
        foreach (Entity branch in branches)
        {
          EntityEnumeration en = branch.childEntities();
          while (en.hasMoreElements())
          {
            Entity brMsg = en.next();
            if ("Message Link".Equals(brMsg.getUniqueName().getMetaclass()))
            {
              Reference rBrMsg = myRC.FindReferenceForOrigin(brMsg);
              if (rBrMsg != null)
              {
                updateBranchConnector(rBrMsg, null);
              } // if relation present
            } // if metaclass == message
          } // while subblocks (branched messages)
        } // foreach branch
      } // if branches != null
    }
    
    /// <summary>
    /// The connector starts at the anchor arrow's source point, shifted 15 right when the anchor
    /// points leftwards. AnchorBelowBranched records whether that anchor is lower than this
    /// message.
    /// </summary>
    private void updateBranchConnector(Reference block, SMessageLinkShape blockShape)
    {
      if (blockShape == null)
        blockShape = getShapeForReference(block) as SMessageLinkShape;
      Reference anchor = this.myRC.FindReferenceForOrigin(InteractionModelUtil.GetBranchingAnchor(block));
      if (anchor != null && !anchor.isDeleted())
      {
        ILinkShape anchorShape = getShapeForReference(anchor) as ILinkShape;
        Point p = anchorShape.SourcePoint;
        if (!fromLeftToRight(anchor))
          p.X += vActivationGap;
        blockShape.BranchAnchorPoint = p;
        blockShape.AnchorBelowBranched = anchorShape.SourcePoint.Y > blockShape.SourcePoint.Y;
      }
    }
   
    /// <summary>
    /// A message's bottom is its destination activation's bottom and a conditional block's bottom
    /// is its own. Deleted blocks or missing shapes give 0.
    /// </summary>
    private int getBlockBottom(Reference block)
    {
      if (block.isDeleted())
        return 0;

      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
      {
        Reference succ = getMessageSuccessor(block);
        INodeShape s = getShapeForReference(succ) as INodeShape;
        if (s != null)
        {
          Rectangle r = s.DisplayBox;
          return r.Bottom;
        }
        else
          return 0;
      }
      else
      {
        INodeShape s = getShapeForReference(block) as INodeShape;
        if (s != null)
          return s.DisplayBox.Bottom;
        else
          return 0;
      }
    }

    /// <summary>
    /// Finds the message that arrives at this activation. If none does, the activation's 1-based
    /// chain number picks the top-level block; a number of 0 or less gives null.
    /// </summary>
    private Reference getBlockByActivation(Reference activation)
    {
      IList mainBlocks = InteractionModelUtil.GetChainSequence(myRC);
      if (mainBlocks == null || mainBlocks.Count == 0)
        return null;

      Reference block = InteractionModelUtil.GetPredecessorMessage(activation);
      if (block == null)
      {
        int nrInChain = InteractionModelUtil.GetChainNumber(activation);
        if (nrInChain > 0)
          block = mainBlocks[nrInChain - 1] as Reference;
      }

      return block;
    }
 
    /// <summary>
    /// A branched message whose branch is anchored on a conditional block belongs to that block.
    /// Otherwise the parent is the message entering the owning activation, or the enclosing
    /// conditional block; null means top-level.
    /// </summary>
    private Reference getParentBlock(Reference block)
    {
      if (InteractionModelUtil.IsBranchedMessage(block))
      {
        Reference rBranch = (block.Source) as Reference;
        Object anchorID = rBranch.getEntity().getObjectPropertyValue("Anchor_Activation");
        // Anchor_Activation holds an integer element ID, resolved through the global model access.
        Entity anchorActivation = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement((int)anchorID) as Entity;
        if ("Conditional Block".Equals(anchorActivation.getUniqueName().getMetaclass()))
        {
          Reference pseudoBlock = myRC.FindReferenceForOrigin(anchorActivation);
          return pseudoBlock;
        }
      }

      Reference parent = block.getParentReference();		// activation
      if ("Activation".Equals(parent.getUniqueName().getMetaclass()))
      {
        return InteractionModelUtil.GetPredecessorMessage(parent);
      }	// if activation parent
      else if ("Conditional Block".Equals(parent.getUniqueName().getMetaclass()))
      {
        return parent;
      }	// if pseudoblock parent
      else
        return null;
    }
   
    private Reference getMessageSuccessor(Reference msg)
    {
      return (msg.Destination) as Reference;
    }

    private Reference getMessagePredecessor(Reference msg)
    {
      return (msg.Source) as Reference;
    }
 
    /// <summary>
    /// Shapes are found by element ID; a null reference gives null.
    /// </summary>
    private IShape getShapeForReference(Reference objRef)
    {
      if (objRef == null)
        return null;

      return myDS.getDiagramElement(objRef.getUniqueName().getID());
    }

    /// <summary>
    /// Finds the shape of the nearest enclosing Object.
    /// </summary>
    private SequenceObjectShape getObjectShapeFor(Reference reference)
    {
      Reference objRef = ModelSearchHelper.FindParentReferenceByMetaclass(reference, "Object");
      if (objRef == null)
        return null;

      return getShapeForReference(objRef) as SequenceObjectShape;
    }

    /// <summary>
    /// Lowest activation bottom over all visible objects, or 0 when there are none.
    /// </summary>
    private int getActivationsBottom()
    {
      int bottom = 0;
      IList objReferences = getObjects();
      int oBottom;
      foreach (Reference os in objReferences)
      {
        oBottom = getObjectActivationBottom(os);
        if (oBottom > bottom)
        {
          bottom = oBottom;
        }
      }

      return bottom;
    }
 
    /// <summary>
    /// Only activations referenced directly by the object are considered.
    /// </summary>
    private int getObjectActivationBottom(Reference obj)
    {
      int bottom = 0;
      ReferenceEnumeration en = obj.references();
      while (en.hasMoreElements())
      {
        Reference ro = en.next();
        if (ro.isDeleted())
          continue;

        if ("Activation".Equals(ro.getUniqueName().getMetaclass()))
        {
          IShape s = getShapeForReference(ro);
          if (s != null)
          {
            int abottom = s.DisplayBox.Bottom;
            if (abottom > bottom)
              bottom = abottom;
          }
        }
      }
      return bottom;
    }
 
    /// <summary>
    /// Starts at 90000, which is also returned when no object has an activation.
    /// </summary>
    private int getActivationsTop()
    {
      int top = 90000;
      IList objReferences = getObjects();
      int oTop;
      foreach (Reference os in objReferences)
      {
        oTop = getObjectActivationTop(os);
        if (oTop < top)
        {
          top = oTop;
        }
      }

      return top;
    }
 
    /// <summary>
    /// Returns int.MaxValue when the object has no activation.
    /// </summary>
    private int getObjectActivationTop(Reference obj)
    {
      int top = int.MaxValue;
      ReferenceEnumeration en = obj.references();
      while (en.hasMoreElements())
      {
        Reference ro = en.next();
        if (ro.isDeleted())
          continue;

        if ("Activation".Equals(ro.getUniqueName().getMetaclass()))
        {
          IShape s = getShapeForReference(ro);
          if (s != null)
          {
            int aTop = s.Y;
            if (aTop < top)
              top = aTop;
          }
        }
      }
      return top;
    }
 
    /// <summary>
    /// The object that owns the message's destination activation.
    /// </summary>
    private Reference getSuccessorObjectForMessage(Reference message)
    {
      Reference msg = getMessageSuccessor(message);
      return ModelSearchHelper.FindParentReferenceByMetaclass(msg, "Object");
    }

    /// <summary>
    /// Strict comparison: equal X counts as right to left.
    /// </summary>
    private bool fromLeftToRight(Rectangle srcBounds, Rectangle dstBounds)
    {
      return (srcBounds.X < dstBounds.X);
    }

    /// <summary>
    /// Decides direction from the arrow's current endpoints rather than from its activations.
    /// </summary>
    private bool fromLeftToRight(Reference message)
    {
      ILinkShape s = getShapeForReference(message) as ILinkShape;
      Point sp = s.SourcePoint;
      return (sp.X < s.DestinationPoint.X);
    }

    /// <summary>
    /// Messages cache the arrow's source Y as an int and all other elements cache their DisplayBox.
    /// Nothing is stored when the shape is missing.
    /// </summary>
    public void updateElements(Reference reference)
    {
      if ("Message Link".Equals(reference.getUniqueName().getMetaclass()))
      {
        ILinkShape s = getShapeForReference(reference) as ILinkShape;
        if (s != null)
          this.elements[reference] = (this.IsMessageSelf(reference)) ? s.SourcePoint.Y : s.SourcePoint.Y;
      }
      else
      {
        IShape s = getShapeForReference(reference);
        if (s != null)
          this.elements[reference] = s.DisplayBox;
      }
    }

    /// <summary>
    /// Fills the cache on first use. It returns a message's Y, the top of any other block, or 0
    /// when nothing can be cached.
    /// </summary>
    private int getBlockPosition(Reference block)
    {
      if (!this.elements.Contains(block))
        this.updateElements(block);

      object yc = this.elements[block];
      if (yc == null)
        return 0;

      if ("Message Link".Equals(block.getUniqueName().getMetaclass()))
        return (int)yc;
      else
        return ((Rectangle)yc).Top;
    }

    /// <summary>
    /// Cached bounds, filled from the current shape on first use.
    /// </summary>
    private Rectangle getActivationBounds(Reference activation)
    {
      if (!this.elements.Contains(activation))
        this.updateElements(activation);

      return (Rectangle)this.elements[activation];
    }

    /// <summary>
    /// A message is self when its source activation is the parent of its destination activation,
    /// that is, a nested call on the same lifeline.
    /// </summary>
    private bool IsMessageSelf(Reference message)
    {
      Reference source = message.Source as Reference;
      Reference destination = message.Destination as Reference;
      return (source == destination.getParentReference());
    }

    /// <summary>
    /// A message counts as branched whenever it carries a branching anchor UID.
    /// </summary>
    private bool IsMessageBranched(Entity message)
    {
      return ((message.getPropertyValue("@branchingAnchorUid") != null));
    }

    private bool IsMessageBranched(Reference message)
    {
      return this.IsMessageBranched(message.getEntity());
    }

    /// <summary>
    /// These flags are true only when the property is the string "True"; a missing property gives
    /// false.
    /// </summary>
    private bool objectConstructed(Element obj)
    {
      Entity ent = InteractionModelUtil.GetEntity(obj);
      String ctrInfo = (string)ent.getPropertyValue("@Constructed");
      return Boolean.TrueString.Equals(ctrInfo);
    }

    private bool objectDestructed(Element obj)
    {
      Entity ent = InteractionModelUtil.GetEntity(obj);
      String dsrInfo = (string)ent.getPropertyValue("@Destructed");
      return Boolean.TrueString.Equals(dsrInfo);
    }

    private bool messageCallDestructor(Element msg)
    {
      Entity ent = InteractionModelUtil.GetEntity(msg);
      String dsrInfo = (string)ent.getPropertyValue("@Destruction");
      return Boolean.TrueString.Equals(dsrInfo);
    }

    private bool messageCallConstructor(Element msg)
    {
      Entity ent = InteractionModelUtil.GetEntity(msg);
      String ctrInfo = (string)ent.getPropertyValue("@Creation");
      return Boolean.TrueString.Equals(ctrInfo);
    }

    private bool messageNADelivery(Element msg)
    {
      Entity ent = InteractionModelUtil.GetEntity(msg);
      String nonatInfo = (string)ent.getPropertyValue("@NonatomicDelivery");
      return Boolean.TrueString.Equals(nonatInfo);
    }
 }
  }
