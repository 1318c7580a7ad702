/*
 * Filter deciding separately whether a class and whether its implementation are shown.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

interface ISdrClassFilter {
    bool showClass(Elrevia.SCI.SciClass sciClass);
    
    bool showClassImplementation(Elrevia.SCI.SciClass sciClass);

    void prepare();
}
