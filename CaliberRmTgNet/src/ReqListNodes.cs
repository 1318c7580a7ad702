/*
 * Tree node classes for the requirement views. RequirementNode holds a RequirementKey and a living
 * status, builds its label from the key, and picks its image from the status and, when asked, from
 * the server's trace status. The other classes only keep the data they were built with and set a
 * label or an image index.
 */
using System.Windows.Forms;

using Starbase.CaliberRM.Interop;

using CaliberRmTgNet;

class RequirementNode : ImageTreeNode
{
	private RequirementKey mReqId;
	private ReqLivingStatus mStatus;

	public RequirementNode(RequirementKey ReqInfo, ReqLivingStatus Status, bool CheckTracedStatus) : base(4)
	{
		this.mReqId = ReqInfo;
		this.mStatus = Status;

		UpdateText();
		// Text is set before the icon. With CheckTracedStatus false, the icon is chosen without
		// querying the server.
		UpdateIcon(CheckTracedStatus);
	}

	public void UpdateIcon(bool ReqTraced)
	{
		int image = 4;

		// Dead wins over everything else, so a requirement whose type tag was not found keeps
		// its icon even when tracing is checked.
		if (mStatus == ReqLivingStatus.Dead)
			image = 5;
		else if (ReqTraced == false)
			image = 4;
		else
		{
			ReqTraceStatus rts = CaliberClient.GetInstance().GetTraceStatus(ReqIdentifier);

			// The status is a bit set and several bits may be on at once; the order of these tests
			// decides which icon wins, Traced first.
			if ((ReqTraceStatus.Traced & rts) != 0)
				image = 7;
			else if ((ReqTraceStatus.TracedOther & rts) != 0)
				image = 6;
			else if ((ReqTraceStatus.TracedSuspect & rts) != 0)
				image = 9;
			else if ((ReqTraceStatus.TracedSuspectOther & rts) != 0)
				image = 8;
			else
				image = 4;
		}

		// Setting both indices keeps the image the same when the node is selected.
		ImageIndex = SelectedImageIndex = image;
	} 

	public ReqLivingStatus LivingStatus
	{
		get {return mStatus;}
	}

	public RequirementKey Entry
	{
		get {return mReqId;}
	}

	public RequirementId ReqIdentifier
	{
		get {return this.Entry.GetRequirement().ReqId;}
	}

	public void UpdateText()
	{
		string reqName = Entry.GetRequirement().Name;

		// Any non-empty value, including the default "1", turns tags on. Name "Login", tag "REQ"
		// and id 12 give "Login - REQ12", with no separator before the id.
		if (Config.GetInstance().GetProperty("ShowReqTags", "1").Length != 0)
		{
			reqName = reqName + " - " + Entry.GetTypeTag();
			reqName += Entry.GetRequirement().ReqId.Id.ToString();
		}

		Text = reqName;
	}
}

class BaselineNode : ImageTreeNode
{
	private RequirementInfo mInfo;
	private string mBaseline;

	public BaselineNode(RequirementInfo ReqInfo, string BaselineName) : base(1)
	{
		mInfo = ReqInfo;
		mBaseline = BaselineName;
		// An empty baseline name, the config default, still shows as "Name ()".
		Text = ReqInfo.Name + " (" + BaselineName + ")";
	}

	public RequirementInfo Requirement
	{
		get {return mInfo;}
	}

	public string BaselineName
	{
		get {return mBaseline;}
	}
}

class RequirementTypeNode : ImageTreeNode
{
	private RequirementInfo mInfo;
	private string mTypeTag;

	public RequirementTypeNode(RequirementInfo ReqInfo, string TypeTag) : base(2)
	{
		mInfo = ReqInfo;
		mTypeTag = TypeTag;
		Text = ReqInfo.Name + " (" + TypeTag + ")";
	}

	public RequirementInfo Requirement
	{
		get {return mInfo;}
	}

	public string TypeTag
	{
		get {return mTypeTag;}
	}
}

class RequirementTreeNodeWrapper : ImageTreeNode
{
	private RequirementTreeNode mParentCaliberReqNode;

	/// <summary>
	/// No text is set; the node keeps only the wrapped server node and its image index.
	/// </summary>
	public RequirementTreeNodeWrapper(RequirementTreeNode ParentCaliberReqNode) : base(21)
	{
		mParentCaliberReqNode = ParentCaliberReqNode;
	}

	public RequirementTreeNode TreeNode
	{
		get {return mParentCaliberReqNode;}
	}
}

class NoRequirementsNode : ImageTreeNode
{
	public NoRequirementsNode() : base(16)
	{
		// The label is read once, at construction, so it reflects the filters that were active
		// then.
		Text = FilterRegistry.GetInstance().GetActiveFilterDescription();
	}
}

class LoadingNode : TreeNode
{
	public LoadingNode() : base(StringResources.Instance().GetString("loading_please_wait"))
	{
	}
}

class LabeledTreeNode : TreeNode
{
	public LabeledTreeNode(string Text, int ImgIndex)
	{
		base.Text = Text;
		ImageIndex = SelectedImageIndex = ImgIndex;
	}
}
