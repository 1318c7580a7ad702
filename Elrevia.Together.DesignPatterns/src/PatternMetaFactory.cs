/*
 * Builds pattern metaclass descriptions and registers each new one in the meta-info collection
 * given to the constructor. The four creator methods differ only in where the display name comes
 * from and in the three boolean flags passed to the PatternMetaMetaclass constructor. Each adds
 * the metaclass to metaInfo before returning it, so callers can keep attaching properties to an
 * object already registered. Two helpers append fixed sets of string properties to a metaclass the
 * caller supplies.
 */
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

internal class PatternMetaFactory {

    /// <summary>
    /// Shared target of every Create method, so metaclasses accumulate here in the order they are
    /// created.
    /// </summary>
    protected Elrevia.Together.DesignPatterns.PatternMetaInfo metaInfo;

    public PatternMetaFactory(Elrevia.Together.DesignPatterns.PatternMetaInfo metaInfo) {
        this.metaInfo = metaInfo;
    }

    protected Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass CreateDiagramMetaclass(string name, string text) {
        // The display name is looked up by resource key, e.g. name "class" gives key
        // "$pattern_diagram_class"; the flags are true, true, false.
        Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass = new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass(name, PatternResources.GetString("$pattern_diagram_" + name), text, true, true, false);
        metaInfo.Add(metaclass);
        return metaclass;
    }

    protected Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass CreateShapeMetaclass(string name, string text) {
        // Same as the diagram case but with the "$pattern_shapetype_" key prefix and flags false,
        // true, false.
        Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass = new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass(name, PatternResources.GetString("$pattern_shapetype_" + name), text, false, true, false);
        metaInfo.Add(metaclass);
        return metaclass;
    }

    protected Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass CreateMetaclass(string name, string text) {
        // No resource lookup: the name doubles as the display name, and all three flags are false.
        Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass = new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass(name, name, text, false, false, false);
        metaInfo.Add(metaclass);
        return metaclass;
    }

    protected Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass CreateMetaclassWithFlag(string name, string text) {
        // Differs from CreateMetaclass only in the last flag being true.
        Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass = new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass(name, name, text, false, false, true);
        metaInfo.Add(metaclass);
        return metaclass;
    }


    /// <summary>
    /// The third argument is a camel-cased form of the first, e.g. "background_color" becomes
    /// "backgroundColor", while "positions" stays unchanged.
    /// </summary>
    protected void AddColorProperties(Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass) {
        metaclass.Add(new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.StringProperty("background_color", "background_color", "backgroundColor", false));
        metaclass.Add(new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.StringProperty("foreground_color", "foreground_color", "foregroundColor", false));
        metaclass.Add(new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.StringProperty("positions", "positions", "positions", false));
    }

    protected void AddAliasProperties(Elrevia.Together.OpenAPI3.DesignPatterns.Templet.PatternMetaMetaclass metaclass) {
        // The names "Alias" and "@stereotype" map to the lower-case keys "alias" and "stereotype".
        metaclass.Add(new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.StringProperty("Alias", "Alias", "alias", false));
        metaclass.Add(new Elrevia.Together.OpenAPI3.DesignPatterns.Templet.StringProperty("@stereotype", "@stereotype", "stereotype", false));
    }

}
