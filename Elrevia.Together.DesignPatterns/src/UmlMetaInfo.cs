/*
 * Builds a fixed catalogue of metaclasses for containers, members and links, and gives each one an
 * ordered list of typed property descriptors. The constructor first hands the supplied
 * PatternMetaInfo to the base factory, then runs three definition passes: containers, then
 * members, then links. Each pass creates a metaclass through a base factory method and passes the
 * returned PatternMetaMetaclass to a private Add...Properties helper. That helper appends
 * StringProperty, BooleanProperty and SourceCodeProperty entries. Alias entries come from the base
 * AddAliasProperties, called either directly or through AddDocumentationProperties.
 */
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

/// <summary>
/// Declares no fields. Everything the class does happens during construction, through calls on the
/// base factory and on the metaclasses that the factory returns.
/// </summary>
internal class UmlMetaInfo : PatternMetaFactory {
    /// <summary>
    /// The list argument reaches the base constructor before any Define call runs. Swapping the
    /// three calls below changes the order in which the metaclasses are created.
    /// </summary>
    public UmlMetaInfo(PatternMetaInfo list) : base(list) {
        DefineContainers();
        DefineMembers();
        DefineLinks();
    }

    /// <summary>
    /// Creates seven container metaclasses with CreateShapeMetaclass, passing the same string
    /// twice, for example "Class", "Class". Each metaclass is filled by its helper right away, so
    /// it is complete before the next one is created.
    /// </summary>
    private void DefineContainers() {
        AddProjectProperties(CreateShapeMetaclass("Project", "Project"));
        AddPackageProperties(CreateShapeMetaclass("Package", "Package"));
        AddModuleProperties(CreateShapeMetaclass("Module", "Module"));
        AddClassProperties(CreateShapeMetaclass("Class", "Class"));
        AddInterfaceProperties(CreateShapeMetaclass("Interface", "Interface"));
        AddStructProperties(CreateShapeMetaclass("Struct", "Struct"));
        AddEnumProperties(CreateShapeMetaclass("Enum", "Enum"));
    }

    /// <summary>
    /// Ten of the eleven metaclasses in this pass come from CreateMetaclass. The exception is noted
    /// below.
    /// </summary>
    private void DefineMembers() {
        AddAttributeProperties(CreateMetaclass("Attribute", "Attribute"));
        AddOperationProperties(CreateMetaclass("Operation", "Operation"));
        AddOperatorProperties(CreateMetaclass("Operator", "Operator"));
        AddConstructorProperties(CreateMetaclass("Constructor", "Constructor"));
        AddDestructorProperties(CreateMetaclass("Destructor", "Destructor"));
        AddPropertyMemberProperties(CreateMetaclass("Property", "Property"));
        AddEventProperties(CreateMetaclass("Event", "Event"));
        AddIndexerProperties(CreateMetaclass("Indexer", "Indexer"));
        // Delegate is listed with the members but is made with CreateShapeMetaclass, like the
        // containers.
        AddDelegateProperties(CreateShapeMetaclass("Delegate", "Delegate"));
        AddEnumValueProperties(CreateMetaclass("EnumValue", "EnumValue"));
        AddPatternProperties(CreateMetaclass("Pattern", "Pattern"));
    }

    /// <summary>
    /// Creates five link metaclasses through CreateMetaclassWithFlag. The return values for
    /// Generalization, Implementation and Pattern Link are discarded, so those three get no
    /// properties here. Only Association and Dependency Link are filled by helpers.
    /// </summary>
    private void DefineLinks() {
        CreateMetaclassWithFlag("Generalization Link", "Generalization Link");
        CreateMetaclassWithFlag("Implementation Link", "Implementation Link");
        AddAssociationLinkProperties(CreateMetaclassWithFlag("Association Link", "Association Link"));
        AddDependencyLinkProperties(CreateMetaclassWithFlag("Dependency Link", "Dependency Link"));
        CreateMetaclassWithFlag("Pattern Link", "Pattern Link");
    }

    /// <summary>
    /// Project gets only the name entry. Every other container helper adds alias entries, either
    /// directly or through AddDocumentationProperties.
    /// </summary>
    private void AddProjectProperties(PatternMetaMetaclass e) {
        // Each descriptor takes two identical keys, a lower-case name and a flag. In every helper
        // here, the direct entries passed true are added before those passed false.
        e.Add(new StringProperty("$name", "$name", "name", true));
    }

    private void AddPackageProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        // Package adds alias entries directly instead of through AddDocumentationProperties. As a
        // result it gets no author, Since or Version entries.
        base.AddAliasProperties(e);
    }

    private void AddModuleProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        // $usinglist is a SourceCodeProperty, not a StringProperty. Class, Interface, Struct and
        // Enum declare it with the same key and name.
        e.Add(new SourceCodeProperty("$usinglist", "$usinglist", "usings", true));
        // Called last, so the alias entries, and then author, Since and Version, follow the
        // module's own entries.
        AddDocumentationProperties(e);
    }

    private void AddClassProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new BooleanProperty("$abstract", "$abstract", "abstract", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Sealed", "Sealed", "sealed", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new SourceCodeProperty("$usinglist", "$usinglist", "usings", true));
        // ExtendsText maps to "extends" and ImplementsText to "implementsList". The second name
        // differs from "implements", which MethodImplementsText uses on members, so the two
        // entries are not interchangeable.
        e.Add(new SourceCodeProperty("ExtendsText", "ExtendsText", "extends", true));
        e.Add(new SourceCodeProperty("ImplementsText", "ImplementsText", "implementsList", true));
        // persistent is the only direct entry in this helper passed false. It is also the only one
        // whose first two strings are lower case. Interface repeats it; Struct does not.
        e.Add(new BooleanProperty("persistent", "persistent", "persistent", false));
        AddDocumentationProperties(e);
    }

    /// <summary>
    /// Interface is Class without the $abstract, Sealed and ImplementsText entries. It keeps
    /// ExtendsText and persistent.
    /// </summary>
    private void AddInterfaceProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new SourceCodeProperty("$usinglist", "$usinglist", "usings", true));
        e.Add(new SourceCodeProperty("ExtendsText", "ExtendsText", "extends", true));
        e.Add(new BooleanProperty("persistent", "persistent", "persistent", false));
        AddDocumentationProperties(e);
    }

    /// <summary>
    /// Const, ReadOnlyModifier, $volatile and Static are independent flags, and nothing here checks
    /// them against each other. TypeName and InitialValue are source-code entries.
    /// </summary>
    private void AddAttributeProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new BooleanProperty("ReadOnlyModifier", "ReadOnlyModifier", "readOnly", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new SourceCodeProperty("InitialValue", "InitialValue", "initialValue", true));
        e.Add(new BooleanProperty("Const", "Const", "const", true));
        e.Add(new BooleanProperty("$volatile", "$volatile", "volatile", true));
        // The same Associates source-code entry appears on every member helper except Delegate,
        // EnumValue and Pattern.
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        base.AddAliasProperties(e);
    }

    private void AddOperationProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("$abstract", "$abstract", "abstract", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new BooleanProperty("Override", "Override", "override", true));
        e.Add(new BooleanProperty("Virtual", "Virtual", "virtual", true));
        e.Add(new BooleanProperty("Sealed", "Sealed", "sealed", true));
        e.Add(new BooleanProperty("$issubroutine", "$issubroutine", "subroutine", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new SourceCodeProperty("MethodImplementsText", "MethodImplementsText", "implements", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        // Body is a SourceCodeProperty passed false here and on Operator, Constructor, Destructor,
        // Property and Indexer.
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        // Constructor and Destructor repeat @preconditions through Output. Property omits Input,
        // and only Operation adds Time.
        e.Add(new StringProperty("@preconditions", "@preconditions", "preCondition", false));
        e.Add(new StringProperty("@postconditions", "@postconditions", "postCondition", false));
        e.Add(new StringProperty("Semantics", "Semantics", "semantics", false));
        e.Add(new StringProperty("Input", "Input", "input", false));
        e.Add(new StringProperty("Output", "Output", "output", false));
        e.Add(new StringProperty("Time", "Time", "time", false));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Operator has no Visibility entry, and Extern is its only modifier flag. Besides that flag it
    /// has name, Params, TypeName, Associates and Body.
    /// </summary>
    private void AddOperatorProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Constructor has no $name entry. It adds $constructorInitializer, mapped to
    /// "constructorInit", between Params and Associates.
    /// </summary>
    private void AddConstructorProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new SourceCodeProperty("$constructorInitializer", "$constructorInitializer", "constructorInit", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        e.Add(new StringProperty("@preconditions", "@preconditions", "preCondition", false));
        e.Add(new StringProperty("@postconditions", "@postconditions", "postCondition", false));
        e.Add(new StringProperty("Semantics", "Semantics", "semantics", false));
        e.Add(new StringProperty("Input", "Input", "input", false));
        e.Add(new StringProperty("Output", "Output", "output", false));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Destructor follows Constructor, specification block included, but lacks Static, Params and
    /// $constructorInitializer.
    /// </summary>
    private void AddDestructorProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        e.Add(new StringProperty("@preconditions", "@preconditions", "preCondition", false));
        e.Add(new StringProperty("@postconditions", "@postconditions", "postCondition", false));
        e.Add(new StringProperty("Semantics", "Semantics", "semantics", false));
        e.Add(new StringProperty("Input", "Input", "input", false));
        e.Add(new StringProperty("Output", "Output", "output", false));
        base.AddAliasProperties(e);
    }

    private void AddPropertyMemberProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("$abstract", "$abstract", "abstract", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new BooleanProperty("Override", "Override", "override", true));
        e.Add(new BooleanProperty("Virtual", "Virtual", "virtual", true));
        e.Add(new BooleanProperty("Sealed", "Sealed", "sealed", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new BooleanProperty("Setter", "Setter", "setter", true));
        e.Add(new BooleanProperty("Getter", "Getter", "getter", true));
        e.Add(new BooleanProperty("$default", "$default", "default", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new SourceCodeProperty("MethodImplementsText", "MethodImplementsText", "implements", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        e.Add(new StringProperty("@preconditions", "@preconditions", "preCondition", false));
        e.Add(new StringProperty("@postconditions", "@postconditions", "postCondition", false));
        e.Add(new StringProperty("Semantics", "Semantics", "semantics", false));
        e.Add(new StringProperty("Output", "Output", "output", false));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Every Event entry is passed true, and the list has no Params or Body. The modifier flags
    /// come in a different order than in Operation, for example Extern before Static.
    /// </summary>
    private void AddEventProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("$abstract", "$abstract", "abstract", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("Override", "Override", "override", true));
        e.Add(new BooleanProperty("Sealed", "Sealed", "sealed", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new BooleanProperty("Virtual", "Virtual", "virtual", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new SourceCodeProperty("MethodImplementsText", "MethodImplementsText", "implements", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Indexer mirrors Property without $name, $default and the specification block. That leaves
    /// Body as its only entry passed false.
    /// </summary>
    private void AddIndexerProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("Static", "Static", "static", true));
        e.Add(new BooleanProperty("$abstract", "$abstract", "abstract", true));
        e.Add(new BooleanProperty("Extern", "Extern", "extern", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new BooleanProperty("Override", "Override", "override", true));
        e.Add(new BooleanProperty("Virtual", "Virtual", "virtual", true));
        e.Add(new BooleanProperty("Sealed", "Sealed", "sealed", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new BooleanProperty("Setter", "Setter", "setter", true));
        e.Add(new BooleanProperty("Getter", "Getter", "getter", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new SourceCodeProperty("MethodImplementsText", "MethodImplementsText", "implements", true));
        e.Add(new SourceCodeProperty("Associates", "Associates", "associates", true));
        e.Add(new SourceCodeProperty("Body", "Body", "body", false));
        base.AddAliasProperties(e);
    }

    /// <summary>
    /// Delegate shares TypeName, Params and $issubroutine with Operation but ends with
    /// AddDocumentationProperties, as the type helpers do. It therefore gets author, Since and
    /// Version entries, which no other member helper adds.
    /// </summary>
    private void AddDelegateProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new SourceCodeProperty("TypeName", "TypeName", "typeName", true));
        e.Add(new SourceCodeProperty("Params", "Params", "params", true));
        e.Add(new BooleanProperty("$issubroutine", "$issubroutine", "subroutine", true));
        AddDocumentationProperties(e);
    }

    /// <summary>
    /// Struct is Class without $abstract, Sealed and persistent. It keeps both ExtendsText and
    /// ImplementsText.
    /// </summary>
    private void AddStructProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new SourceCodeProperty("$usinglist", "$usinglist", "usings", true));
        e.Add(new SourceCodeProperty("ExtendsText", "ExtendsText", "extends", true));
        e.Add(new SourceCodeProperty("ImplementsText", "ImplementsText", "implementsList", true));
        AddDocumentationProperties(e);
    }

    /// <summary>
    /// Enum has neither ExtendsText nor ImplementsText, leaving name, Visibility, New, $usinglist
    /// and the documentation entries.
    /// </summary>
    private void AddEnumProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        e.Add(new BooleanProperty("New", "New", "new", true));
        e.Add(new SourceCodeProperty("$usinglist", "$usinglist", "usings", true));
        AddDocumentationProperties(e);
    }

    private void AddEnumValueProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("Visibility", "Visibility", "visibility", true));
        // Attribute declares InitialValue as a SourceCodeProperty passed true. EnumValue uses the
        // same key and name but declares it as a StringProperty passed false.
        e.Add(new StringProperty("InitialValue", "InitialValue", "initialValue", false));
        base.AddAliasProperties(e);
    }

    private void AddAssociationLinkProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new BooleanProperty("@directed", "@directed", "directed", true));
        e.Add(new StringProperty("@link", "@link", "linkType", true));
        e.Add(new StringProperty("@associationAsClass", "@associationAsClass", "association", false));
        e.Add(new StringProperty("@stereotype", "@stereotype", "stereotype", false));
        e.Add(new StringProperty("@label", "@label", "label", false));
        e.Add(new StringProperty("@clientRole", "@clientRole", "clientRole", false));
        e.Add(new StringProperty("@clientQualifier", "@clientQualifier", "clientQualifier", false));
        e.Add(new StringProperty("@clientCardinality", "@clientCardinality", "clientCardinality", false));
        e.Add(new StringProperty("@supplierRole", "@supplierRole", "supplierRole", false));
        e.Add(new StringProperty("@supplierQualifier", "@supplierQualifier", "supplierQualifier", false));
        e.Add(new StringProperty("@supplierCardinality", "@supplierCardinality", "supplierCardinality", false));
    }

    /// <summary>
    /// Dependency keeps only the name, stereotype, label and the two role entries of the
    /// association list. It has no direction, link type, qualifier or cardinality entries.
    /// </summary>
    private void AddDependencyLinkProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("@stereotype", "@stereotype", "stereotype", false));
        e.Add(new StringProperty("@label", "@label", "label", false));
        e.Add(new StringProperty("@clientRole", "@clientRole", "clientRole", false));
        e.Add(new StringProperty("@supplierRole", "@supplierRole", "supplierRole", false));
    }

    /// <summary>
    /// Every Pattern entry is a StringProperty, and neither alias nor documentation entries are
    /// added. Only $name and PatternUPID are passed true.
    /// </summary>
    private void AddPatternProperties(PatternMetaMetaclass e) {
        e.Add(new StringProperty("$name", "$name", "name", true));
        e.Add(new StringProperty("PatternUPID", "PatternUPID", "patternUPID", true));
        e.Add(new StringProperty("Description", "Description", "description", false));
        e.Add(new StringProperty("PatternParameters", "PatternParameters", "patternParameters", false));
    }

    /// <summary>
    /// Adds alias entries before author, Since and Version. Module, Class, Interface, Struct, Enum
    /// and Delegate call it. A helper that called both this and AddAliasProperties would run the
    /// alias call twice on the same metaclass.
    /// </summary>
    private void AddDocumentationProperties(PatternMetaMetaclass e) {
        base.AddAliasProperties(e);
        e.Add(new StringProperty("@author", "@author", "author", false));
        e.Add(new StringProperty("Since", "Since", "since", false));
        e.Add(new StringProperty("Version", "Version", "version", false));
    }
}
