/// <summary>
/// Fixed pattern settings for "Create stub"; Load ignores the file and always succeeds.
/// </summary>
internal class CreateStubHeader : IPatternConfig
{
    public CreateStubHeader()
    {

    }
    /// <summary>
    /// sFileName is never read, so any value, including null, gives the same result.
    /// </summary>
    public bool Load(System.String sFileName) 
    {
        return true;
    }
	public System.String GetProperty(System.String sName)
	{ 
        System.String _return = "";
        // Keys are matched case-sensitively, and a null name matches no case and falls through to
        // the empty result.
        switch(sName)
        {
        
				// These three keys share one value, so the identifier, name and description stay
				// the same text.
				case "upid":
				case "name":
				case "description":
                    return "Create stub";
				// Several values are packed into one comma-separated string.
				case "language":
                    return "csharp,vbnet";
				
				case "category":
                    return "Class"; 
                
				case "goal":
                    return "SourceCode";
                
				case "diagrams":
                    return "Class Diagram,Package Diagram"; 
                
                case "containerMetaclasses":
                    return "Class,Interface,Struct,Package,Project"; 
                
                case "enabled":
                    return "n";
                
        }
        // Unknown keys get an empty string, not null.
        return _return;
	}
}
