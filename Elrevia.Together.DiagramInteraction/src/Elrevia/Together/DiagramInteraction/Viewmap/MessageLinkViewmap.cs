/*
 * Builds and refreshes the shapes for message links, choosing a sequence-style or
 * collaboration-style shape from the "ViewType" property of the diagram that holds the element.
 * The base viewmap calls createShape, then updateCustomProperties, then afterUpdateProperties, and
 * each of these reads the view type again, so all three follow the same branch. Both branches
 * compose the visible label in getLabel from the message's number, iteration, condition, return
 * value, arguments, operation and free label. MessageLabelInplace and MessageLabelParser run the
 * other way: they split an edited label text back into those properties.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Viewmap;

using Elrevia.Together.DiagramInteraction.Shapes;

namespace Elrevia.Together.DiagramInteraction.Viewmap
{
  public class MessageLinkViewmap : BaseViewmap
  {
    #region construction

    public MessageLinkViewmap()
    {
    }

    #endregion

    #region inner methods

    private string getViewType(IDiagramElement g)
    {
      // The parent diagram is cast to PropertyMap, so this assumes every diagram found here is a
      // PropertyMap.
      PropertyMap dia = (PropertyMap)ModelSearchHelper.FindParentDiagram(g.ElementReference);
      return dia.getPropertyValue("ViewType");
    }

    #endregion

    #region overriden methods

    /**
     * generate shape according to the view type (Sequence or Collaboration) 
     */
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      IDiagramLink link = diagel as IDiagramLink;
      IElementLinkShape linkShape = null;
      // Comparing from the literal side stays safe when the view type is null; any value other
      // than "Sequence" falls to the collaboration shape.
      if ("Sequence".Equals(getViewType(diagel)))
      {
        // A sequence link also needs the node shape that holds the destination, taken from the
        // destination's ContainerHolder.
        INodeShape parentShape = (link.Destination.ContainerHolder as IDiagramElement).Shape as INodeShape;
        linkShape = new SMessageLinkShape(link.Source.Shape as IElementNodeShape
                                            , link.Destination.Shape as IElementNodeShape
                                            , parentShape );
      }
      else
      {
        linkShape = new CMessageLinkShape(link.Source.Shape as IElementNodeShape
                                            , link.Destination.Shape as IElementNodeShape);
      }
      return linkShape;
    }

    protected override void updateCustomProperties(IElementShape shape,IDiagramElement diagel)
    {
      string viewType = getViewType(diagel);
      // Any view type that is null or not "Sequence" is treated as a collaboration, matching the
      // choice made in createShape.
      if (viewType != null && viewType.Equals("Sequence"))
      {
        updateSequenceProperties(diagel, shape as IElementLinkShape);
      }
      else
      {
        updateCollabrationProperties(diagel, shape as IElementLinkShape);
      }
    }

    protected override void afterUpdateProperties( IElementShape shape, IDiagramElement diagel )
    {
      string viewType = getViewType(diagel);
      // Only sequence shapes get the afterSetProperties pass; collaboration shapes skip it.
      if (viewType != null && viewType.Equals("Sequence"))
      {
        (shape as LinkShape).afterSetProperties();
      }
    }

  #endregion

    #region inner update jobs

    private void updateCollabrationProperties(IDiagramElement diagel, IElementLinkShape shape)
    {
      // A collaboration link shows the composed label and passes the raw "Synchronization" value
      // on unchanged.
      shape.setPropertyValue("@label", getLabel(diagel));
      string synType = diagel.getEntityProperty("Synchronization");
      shape.setPropertyValue("Synchronization", synType);
    }

    private void updateSequenceProperties(IDiagramElement diagel, IElementLinkShape shape)
    {
      //set properties of shape
      //message
      string operation = diagel.getEntityProperty("Operation");
      // A null operation leaves the shape's existing Operation value as it was.
      if (operation != null)
      {
        shape.setPropertyValue("Operation", operation);
      }

      //branching
      Object branchAnchor = ((PropertyMap)((IDiagramElement)diagel).ElementEntity).getPropertyValue("branchingAnchorUid");
      (shape as SMessageLinkShape).Branched = (branchAnchor != null);

      // The synchronization kind selects the arrow end decoration through
      // MessageSTShape.getDecoration.
      string mType = (diagel as IDiagramElement).getEntityProperty("Synchronization");
      (shape as LinkShape).LinkStyle.EndDecoration = MessageSTShape.getDecoration(mType);

      /*
      to display the link label as "label", let the EntryPoints of ElementLinkShape to store the label, 
      it will be changed if double-clicked.
      */
      (shape as ILinkShape).attachLabel("@label", getLabel(diagel), 0, new MessageLabelInplace());
      // Send and receive times, the constraint and the main label are each attached with their own
      // index and their own inplace editor, so each one can be edited on its own.
      string dtimeSend = diagel.getEntityProperty("$send_time");
      (shape as ILinkShape).attachLabel("$send_time"
        , dtimeSend, 1
        , new PropertyShapeInplace("$send_time"));

      string dtimeReceive = diagel.getEntityProperty("$receive_time");
      (shape as ILinkShape).attachLabel("$receive_time"
        , dtimeReceive, 5
        , new PropertyShapeInplace("$receive_time"));

      string constraint = diagel.getEntityProperty("$constraint");
      // The constraint gets braces only when it has non-blank text; null or blank values are
      // attached as they are.
      if (constraint != null && constraint.Trim().Length > 0)
      {
        constraint = "{" + constraint + "}";
      }
      (shape as ILinkShape).attachLabel("$constraint"
        , constraint, 3
        , new PropertyShapeInplace("$constraint"));
      
      string strCreation = diagel.getEntityProperty("Creation");
      // bool.TrueString is "True" and the comparison is exact, so "true", null or any other text
      // gives false; NonatomicDelivery below is read the same way.
      bool creation = bool.TrueString.Equals(strCreation);
      (shape as SMessageLinkShape).Creation = creation;

      string nonAtomicDlv = diagel.getEntityProperty("NonatomicDelivery");
      bool nonAtomicDelivery = bool.TrueString.Equals(nonAtomicDlv);
      (shape as SMessageLinkShape).NonAtomicDlv = nonAtomicDelivery;
    }    

    #endregion

    #region utils

    /**
    * message label for the link 
    */
    private string getLabel( IDiagramElement diagel )
    {
      // Sequence number
      string sNo = diagel.getReferenceProperty("SequenceNumber");
      // '*' or '[iteration-clause]'
      string iteration = diagel.getEntityProperty("Iteration");
      // '[condition-clause]' 
      string condition = diagel.getEntityProperty("$condition");
      // return value
      string retVal = diagel.getEntityProperty("Return");
      // arguments
      string argus = diagel.getEntityProperty("Arguments");

      // The free "@label" text goes last, after a " //" separator that is added only when some
      // other part is present.
      string label = diagel.getEntityProperty("@label");
      // message
      string message = diagel.getEntityProperty("Operation");

      // Each non-empty part gets its decoration, and blank parts are left as they are, so they add
      // nothing to the result (a null appends nothing to a StringBuilder).
      if( !isEmpty(sNo) )
        sNo += ":";

      if( !isEmpty(iteration))
        iteration = "*["+iteration+"]";

      if( !isEmpty(condition) )
        condition = "["+condition+"]";

      if( !isEmpty(retVal) )        
        retVal += ":=";

      if( !isEmpty(argus))
        argus = "("+argus+")";

      // Example: sNo "1.2", iteration "n", condition "ok", retVal "r", argus "x", message "foo()",
      // label "note" gives "1.2:*[n][ok] r:=foo(x) //note".
      StringBuilder sBuilder = new StringBuilder();
      sBuilder.Append(sNo);
      sBuilder.Append(iteration);
      sBuilder.Append(condition);

      if( !isEmpty(retVal) || !isEmpty(argus) )
        sBuilder.Append(" ");

      sBuilder.Append(retVal);

      // With no operation, a resource text for "undefined" is shown, but only when there is a
      // return value or arguments to attach to it.
      if( isEmpty(message))
      {
        if( !isEmpty(retVal) || !isEmpty(argus))
        {
          sBuilder.Append(Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString("MessageLinkViewmap.undefined"));
          sBuilder.Append(argus);
        }
      }
      else
      {
        string defaultConstructor = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CoreResourceProvider().GetString("SDA.DefaultConstructor");
        string message_ = message;
        // An operation equal to the default constructor resource is shown with its first and last
        // characters removed, and any arguments are not shown.
        if( defaultConstructor.Equals(message_) )
        {
          message_ = defaultConstructor.Substring(1,defaultConstructor.Length-2);
        }
        else if( !isEmpty(argus) ) //need to replace the parentheses of message with arguments
        {
          message_ = replaceParentheses(message,argus);
        }
        sBuilder.Append(message_);
      }

      if( !isEmpty(label) )
      {
        if( !isEmpty(sNo) || !isEmpty(iteration) || !isEmpty(condition) || !isEmpty(retVal) || !isEmpty(argus) || !isEmpty(message) )
        {
          sBuilder.Append(" //");
        }
      }
      sBuilder.Append(label);
      return sBuilder.ToString();
    }

    /// <summary>
    /// Null, empty and whitespace-only strings all count as empty; the method is public static so
    /// MessageLabelParser can use the same rule.
    /// </summary>
    public static bool isEmpty(string str)
    {
      return str == null || str.Trim().Length == 0;
    }

    private string replaceParentheses(string message, string args)
    {
      string label = message;
      int i = message.IndexOf("(");
      int j = message.IndexOf(")");
      // Only the first "(" and the first ")" are used, and "(" at index 0 leaves the message
      // unchanged. Example: "foo()" with "(x)" gives i=3, j=4, so the result is "foo" + "(x)" + ""
      // = "foo(x)".
      if (i > 0 && j > 0)
      {
        label = message.Substring(0, i) + args + message.Substring(j + 1);
      }
      return label;
    }

    #endregion
  }
}//namespace

/// <summary>
/// Matches the edited label text against one regex for each label part and writes each part found
/// back to the referenced element.
/// </summary>
internal class MessageLabelParser
{
  /**
   * parse given string and set components
   */
  public static void ParseLabel(string input, Reference reference)
  {
    Entity ent = reference.getEntity();
    string msg = (ent as PropertyMap).getPropertyValue( "Operation" );
    
    // Each named group holds one part; the iter, cond, args and ret groups accept only word
    // characters.
    string namePattern = @"(?<name>[^\d^:^\.][\w*\s*]*[^*^\[^\/^\(^\s])";
    string iterationPattern = @"\*\[(?<iter>\w*)\]";
    // The leading "[^\*]|^" stops the "[...]" of an iteration clause "*[...]" from also being read
    // as a condition.
    string conditionPattern = @"([^\*]|^)\[(?<cond>\w*)\]";
    string argusPattern = @"\((?<args>\w*)\)";
    string snPattern = @"^(?<sn>((\d+\.)*\d+))";
    string retPattern = @"(?<ret>\w*):=";
    string labelPattern = @"\/\/\s*(?<label>[\w*\s*]*)";
    
    Regex messageReg = new Regex(namePattern);
    Regex iterationReg = new Regex(iterationPattern);
    Regex conditionReg = new Regex(conditionPattern);
    Regex argusReg = new Regex(argusPattern);
    Regex snReg = new Regex(snPattern);
    Regex retReg = new Regex(retPattern);
    Regex labelReg = new Regex (labelPattern);

    Match nameMatch = null;
    // The name is parsed only when the entity has no Operation, and it is written to "$name".
    if( Elrevia.Together.DiagramInteraction.Viewmap.MessageLinkViewmap.isEmpty(msg) )
    {
      nameMatch = messageReg.Match(input);
    }
    Match iterationMatch = iterationReg.Match(input);
    Match conditionMatch = conditionReg.Match(input);
    Match argusMatch = argusReg.Match(input);
    Match snMatch = snReg.Match(input);
    Match retMatch = retReg.Match(input);
    Match labelMatch = labelReg.Match(input);

    if( Elrevia.Together.DiagramInteraction.Viewmap.MessageLinkViewmap.isEmpty(msg) && nameMatch.Success )
    {
      string name = nameMatch.Result("${name}");
      InplaceUtils.setPropertyValue(reference, "$name", name);
    }
    // A part whose regex does not match leaves the stored property unchanged, so an edit cannot
    // clear a part by removing it from the text.
    if( iterationMatch.Success )
    {
      InplaceUtils.setPropertyValue(reference, "Iteration",iterationMatch.Result("${iter}")); 
    }
    if( conditionMatch.Success )
    {
      InplaceUtils.setPropertyValue(reference, "$condition",conditionMatch.Result("${cond}")); 
    }
    if( argusMatch.Success )
    {
      InplaceUtils.setPropertyValue(reference, "Arguments",argusMatch.Result("${args}")); 
    }
    if( retMatch.Success )
    {
      InplaceUtils.setPropertyValue(reference, "Return",retMatch.Result("${ret}")); 
    }
    if( labelMatch.Success )
    {
      InplaceUtils.setPropertyValue(reference, "@label", labelMatch.Result("${label}")); 
    }
    if( snMatch.Success )
    {
      // The sequence number is stored as a reference property, matching getLabel, which reads it
      // with getReferenceProperty.
      InplaceUtils.setReferencePropertyValue(reference, "SequenceNumber",snMatch.Result("${sn}")); 
    }      
  }
} //class MessageLabelParser

/// <summary>
/// Inplace editor for the main message label; it reads its text from the shape and sends finished
/// edits to MessageLabelParser.
/// </summary>
internal class MessageLabelInplace : PropertyShapeInplace
{
  public MessageLabelInplace( NodeShape shape ) : base(shape, (string) null)
  {
  }

  public MessageLabelInplace() : base( (string) null )
  {
  }

  public override void OnEditFinished( string newValue )
  {
    string oldValue = this.Text;
    // Parsing runs when there was no previous text or the text changed; an unchanged edit writes
    // nothing.
    if( oldValue == null || oldValue.Length == 0
        || !oldValue.Equals(newValue) )
    {
      MessageLabelParser.ParseLabel(newValue, Reference);
    }
  }

  public override string Text
  {
    get
    {
      return (Shape as ITextShape).Text;
    }
  }

} //class MessageLabelInplace
