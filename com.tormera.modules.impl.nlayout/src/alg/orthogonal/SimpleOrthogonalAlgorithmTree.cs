using com.tormera.modules.nlayout.algorithm;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
/**
 * This Algoritm distribute vertices depending on their connectivity - therre is
 * a tree root.
 * Advantages: understandable diagrams, evident link - vertex relations
 * Disadvantages: Diagram is similar to tree, no orthogonality
 *
 */
public class SimpleOrthogonalAlgorithmTree : Algorithm {
    /// <summary>
    /// Uses FLD_TREE, which runs the climb from the highest-degree vertex rather than
    /// _distributeTree.
    /// </summary>
    public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
        SimpleOrthogonalAlgorithmImpl algorithmImpl = new SimpleOrthogonalAlgorithmImpl(SimpleOrthogonalAlgorithmImpl.FLD_TREE);
        bool result = algorithmImpl.doLayout(request, response);

        return result;
    }
}
}
