/// <summary>
/// Supplies the fixed metadata of the proxy-creation pattern through GetProperty. The identifier,
/// name and description all read "Create proxy", the languages are C# and VB.NET, and "enabled"
/// reads "n". Load ignores its file name and returns true, and any key not listed yields an empty
/// string.
/// </summary>
internal class CreateProxyHeader : IPatternConfig
{
    public CreateProxyHeader()
    {

    }
    public bool Load(System.String sFileName) 
    {
        return true;
    }
	public System.String GetProperty(System.String sName)
	{ 
        System.String _return = "";
        switch(sName)
        {
        
				case "upid":
				case "name":
				case "description":
                    return "Create proxy";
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
        return _return;
	}
}
