	class ResolverRegistrar
{
	/// <summary>
	/// The body is empty, so no mappings are added here.
	/// </summary>
	public static void Register(MetaclassIconResolver obj)
	{
	}
}

/// <summary>
/// basic "map" interface
/// </summary>
interface IPropertyBag
{
	string[] GetPropertyNames();
	string GetProperty(string Name);
	void SetProperty(string Name, string Value);
}

/// <summary>
/// defines a command to be executed
/// </summary>
interface IActionItem
{
	string Name { get; set;}
	bool IsApplicable(CommandContext Ctx);
	string GroupId { get; set;}
}

interface IStringEscaper
{
	bool ShouldEscape(char ch, string SpecialChars);
	string Escape(char ch);
	char Unescape(string s, ref int pos);
}

interface IValidationRule
{
	string Id { get; }
	string Title { get; }
	string Desc { get; }
	bool Enabled { get; set; }
	string CurrentOption { get; set; }
	SelectOption[] GetOptions();
	bool Test(Starbase.CaliberRM.Interop.IRequirement SvrReq, string Option);
}

/// <summary>
/// atomic command
/// </summary>
interface IExecutableAction : IActionItem
{
	bool CanApply(CommandContext Ctx);
	void Execute(CommandContext Ctx);
}

/// <summary>
/// item that may be shown as a separate entry
/// </summary>
interface ISeparableItem : IActionItem
{
	string Id { get; }
	bool IsSeparateItem(CommandContext Ctx);
}

/// <summary>
/// tests whether a node passes
/// </summary>
interface ITreeNodeFilter
{
	bool OnNode(System.Windows.Forms.TreeNode Node);
}

/// <summary>
/// whether a condition holds in a context
/// </summary>
interface IContextCondition
{
	bool IsOn(CommandContext Ctx);
}

/// <summary>
/// whether a vendor object id passes the filter
/// </summary>
interface IVendorIdFilter
{
	bool Test(string VendorObjectId);
}
