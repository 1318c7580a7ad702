/*
 * Holds one named statement property: its execution context, its name and the value bound to it.
 * Value stays null until Bind, which also points the bound value back to this item, and the log
 * comes from the owning statement node.
 */
using System;

internal partial class PropertyItem : IPatternOperation {
	public PropertyItem(ExecutionContext enType, String sName, StatementNode objOwner) {
		type = enType;
		name = sName;
		owner = objOwner;
		value = null;
	}
	
	public ExecutionContext Type {
		get { return type; }
	}
	
	public String Name {
		get { return name; }
	}
	
	public IPatternValue Value {
		get { return value; }
	}
	
	internal CompileContext GetLog() {
		return owner.GetLog();
	}
	
	internal StatementNode GetOwner() {
		return owner;
	}
	
	internal void Bind(TemplateValue objValue) {
		value = objValue;
		objValue.SetOwner(this);
	}
	
	private String name;
	private TemplateValue value;
	private StatementNode owner;
}
