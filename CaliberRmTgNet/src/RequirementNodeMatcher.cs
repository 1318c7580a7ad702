/*
 * Tree filter that stops at the first RequirementNode whose id equals the given one and keeps it
 * for GetMatchedNode, which stays null if none matched.
 */
using System;
using System.Windows.Forms;
using CaliberRmTgNet;

class RequirementNodeMatcher : ITreeNodeFilter
{
    RequirementId mReqId;
    RequirementNode mMatchedNode;

    public RequirementNodeMatcher(RequirementId ReqId)
    {
        this.mReqId = ReqId;
        this.mMatchedNode = null;
    }

    public bool OnNode(TreeNode Node)
    {
        RequirementNode lCurNode = Node as RequirementNode;
        if (lCurNode == null)
            return false;

        if (!lCurNode.ReqIdentifier.Equals(mReqId))
            return false;

        // Returning true marks the match, as in RequirementNodeFinder.
        mMatchedNode = lCurNode;
        return true;
    }

    public RequirementNode GetMatchedNode()
    {
        return mMatchedNode;
    }
}
