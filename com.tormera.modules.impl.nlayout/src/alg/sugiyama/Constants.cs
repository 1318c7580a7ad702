namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
/**
 * Definition of constant values that are used for acquiring values
 * for variable configurable options of the sugiyama algorithm.
 */
public abstract class Constants {
  /* Constante relativas a el nombre de la opcion en si,
   * usada por ambos administradores de opciones  */
  public const string MODULE_NAME_ON = "sugiyama.algorithm.name";
  /// <summary>
  /// Names ending in ON are option names, OV values are option values, and DF values are defaults.
  /// </summary>
  public const string MODULE_NAME_OV_DF = "Sugiyama";
  /* Constante relativas a el nombre de la opcion
   * VERTEX_BOX_ALIGN_STRATEGY usada por ambos administradores de opciones */
  public const string VERTEX_BOX_ALIGN_STRATEGY_ON = "option.justification";
  public const string VERTEX_BOX_ALIGN_STRATEGY_OV_TOP = "Top";
  public const string VERTEX_BOX_ALIGN_STRATEGY_OV_CENTER = "Center";
  public const string VERTEX_BOX_ALIGN_STRATEGY_OV_BOTTOM = "Bottom";
  public const string VERTEX_BOX_ALIGN_STRATEGY_OV_DF = "Center";
  /* Constante relativas a el nombre de la opcion,
   * usadas en el administrador de opciones propietario */
  public const string HIERARCHY_REPRESENTATION_ON = "option.inheritance";
  public const string HIERARCHY_REPRESENTATION_OV_VERTICAL = "Vertical";
  public const string HIERARCHY_REPRESENTATION_OV_HORIZONTAL = "Horizontal";
  public const string HIERARCHY_REPRESENTATION_OV_DF = "Vertical";
  /* Constante relativas a el nombre de la opcion,
   * usadas en el administrador de opciones propietario */
  public const string LAYER_ORDERING_HEURISTICS_ON = "option.layout.sugiyama.layerOrderingHeuristics";
  public const string LAYER_ORDERING_HEURISTICS_OV_BARYCENTER = "Barycenter";
  public const string LAYER_ORDERING_HEURISTICS_OV_MEDIAN = "Median";
  public const string LAYER_ORDERING_HEURISTICS_OV_HYBRID = "Hybrid";
  public const string LAYER_ORDERING_HEURISTICS_OV_DF = "Barycenter";
  /* Constante relativas a el nombre de la opcion,
   * usadas en el administrador de opciones propietario */
  public const string HYBRID_LAYER_ORDERING_HEURISTICS_PROPORTION_ON = "option.layout.sugiyama.hybridProportionParameter";
  public const double HYBRID_LAYER_ORDERING_HEURISTICS_PROPORTION_OV_MIN = 0;
  public const double HYBRID_LAYER_ORDERING_HEURISTICS_PROPORTION_OV_MAX = 1;
  /// <summary>
  /// The hybrid proportion must lie between the MIN and MAX values of 0 and 1.
  /// </summary>
  public const double HYBRID_LAYER_ORDERING_HEURISTICS_PROPORTION_OV_DF = .7;
  /* Constantes relativas el nombre de la opcion,
   * usada por ambos administradores de opciones */
  public const string MIN_VERTICAL_DISTANCE_BETWEEN_VERTICES_ON = "minVerticalDistance";
  public const int MIN_VERTICAL_DISTANCE_BETWEEN_VERTICES_OV_MAX = 1000;
  public const int MIN_VERTICAL_DISTANCE_BETWEEN_VERTICES_OV_MIN = 20;
  /// <summary>
  /// The vertical and horizontal distance defaults of 60 lie within the range 20 to 1000.
  /// </summary>
  public const int MIN_VERTICAL_DISTANCE_BETWEEN_VERTICES_OV_DF = 60;
  /* Constantes relativas el nombre de la opcion,
   * usada por ambos administradores de opciones */
  public const string MIN_HORIZONTAL_DISTANCE_BETWEEN_VERTICES_ON = "option.layout.sugiyama.minHorizontalDistance";
  public const int MIN_HORIZONTAL_DISTANCE_BETWEEN_VERTICES_OV_MAX = 1000;
  public const int MIN_HORIZONTAL_DISTANCE_BETWEEN_VERTICES_OV_MIN = 20;
  public const int MIN_HORIZONTAL_DISTANCE_BETWEEN_VERTICES_OV_DF = 60;
  /* Valores que toman la alineacion de vertices sobre una misma columna (layer) */
  public const sbyte TOP_VERTEX_ALIGNMENT = 1;
  public const sbyte CENTER_VERTEX_ALIGNMENT = 2;
  public const sbyte BOTTOM_VERTEX_ALIGNMENT = 4;
  /* Valores que toman las heuristicas de codificacion de etapas intermedias*/
  public const sbyte BARYCENTER_LAYER_ORDERING_HEURISTICS = 1;
  public const sbyte MEDIAN_LAYER_ORDERING_HEURISTICS = 2;
  public const sbyte HYBRID_LAYER_ORDERING_HEURISTICS = 4;
  /* Constantes relativas a la direccion de la representacion jerarquica */
  public const bool HORIZONTAL_HIERARCHY_DIRECTION = false;
  public const bool VERTICAL_HIERARCHY_DIRECTION = true;
  public static sbyte findVertexAlignCorrespondence(string stringRepr) {
    /* Devuelva el valor numerico que constituye la especificacion de
     * alineacion dada a traves de la representacion por cadenas de caracteres */
    sbyte ans;
    if(VERTEX_BOX_ALIGN_STRATEGY_OV_TOP.Equals(stringRepr)) {
      ans = TOP_VERTEX_ALIGNMENT;
    } else if(VERTEX_BOX_ALIGN_STRATEGY_OV_CENTER.Equals(stringRepr)) {
      ans = CENTER_VERTEX_ALIGNMENT;
    } else {
      ans = BOTTOM_VERTEX_ALIGNMENT;
    }
    return ans;
  }
  public static sbyte findLayerOrderingHeuristicsCorrespondence(string stringRepr) {
    /* Devuelva el valor numerico que constituye la heuristica de codificacion de etapas dada a traves de la
     * representacion por cadenas de caracteres. */
    sbyte ans;
    if(LAYER_ORDERING_HEURISTICS_OV_BARYCENTER.Equals(stringRepr)) {
      ans = BARYCENTER_LAYER_ORDERING_HEURISTICS;
    } else if(LAYER_ORDERING_HEURISTICS_OV_MEDIAN.Equals(stringRepr)) {
      ans = MEDIAN_LAYER_ORDERING_HEURISTICS;
    } else {
      ans = HYBRID_LAYER_ORDERING_HEURISTICS;
    }
    return ans;
  }
  public static bool findHierarchDirectionCorrespondence(string stringRepr) {
    /* Devuelva el valor boleano correspondiente a la eleccion de
     * un sentido para representar la jerarquia. */
    bool ans;
    if(HIERARCHY_REPRESENTATION_OV_HORIZONTAL.Equals(stringRepr)) {
      ans = HORIZONTAL_HIERARCHY_DIRECTION;
    } else {
      ans = VERTICAL_HIERARCHY_DIRECTION;
    }
    return ans;
  }
}
}
