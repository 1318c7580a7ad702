using System;
using System.Windows.Forms;
using CaliberRmTgNet;

/// <summary>
/// Tree node filter that resolves a requirement id to its tree node.
/// </summary>
class RequirementNodeFinder : ITreeNodeFilter
{
    private RequirementId mReqId;
    private RequirementNode mMatchedNode;

    public RequirementNodeFinder(RequirementId ReqId)
    {
        this.mReqId = ReqId;
    }

    public bool OnNode(TreeNode Node)
    {
        RequirementNode lCurNode = Node as RequirementNode;
        if (lCurNode == null)
            return false; // wrong type of children, continue

        // Object.Equals tolerates a null id on either side, unlike calling Equals on the node's
        // id.
        if (Object.Equals(mReqId, lCurNode.ReqIdentifier))
        {
            mMatchedNode = lCurNode;
            // Returning true stops the tree walk, so only the first match in walk order is kept;
            // mMatchedNode stays null if nothing matches.
            return true; // just found, stop
        }
        else
            return false; // not found yet
    }

    public RequirementNode GetMatchedNode()
    {
        return mMatchedNode;
    }
}
