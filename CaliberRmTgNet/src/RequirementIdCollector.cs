/*
 * Tree filter that records the requirement id of each RequirementNode it sees, in visit order and
 * ignoring other nodes; GetRequirementIds returns them as an array.
 */
using System.Collections;
using System.Windows.Forms;
using CaliberRmTgNet;

class RequirementIdCollector : ITreeNodeFilter
{
    private ArrayList mReqTgIds = new ArrayList();

    public bool OnNode(TreeNode Node)
    {
        if (!(Node is RequirementNode))
            return false;
        RequirementNode lReqNode = Node as RequirementNode;
        mReqTgIds.Add(lReqNode.ReqIdentifier);
        return false;
    }

    public RequirementId[] GetRequirementIds()
    {
        return (RequirementId[])mReqTgIds.ToArray(typeof(RequirementId));
    }
}
