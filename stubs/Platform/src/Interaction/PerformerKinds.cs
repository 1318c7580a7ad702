// Stands in for the platform's performer base classes as performers: each is registered with the
// model extension provider as an IPerformer.
namespace Elrevia.Together.ModelPerformers.Create
{
	public partial class SciCreateNodePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}

namespace Elrevia.Together.ModelPerformers.Children
{
	public partial class ChildEntitiesPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}

namespace Elrevia.Together.ModelPerformers.CopyPaste
{
	public partial class SciPasteNodePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}

namespace Elrevia.Together.OpenAPI3.Model.Extension
{
	public partial class PastePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.Performers
{
	public partial class PropertyPerformer : IPerformer { }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	public partial class DMDeletePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
	public partial class ReferenceCreatePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public partial class BasicPostSetParticipantsPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
	public partial class BasicRefCollectionPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
	public partial class BasicPostDeletePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
	public partial class BasicPostPropertyPerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
	public partial class BasicPostReferenceCreatePerformer : Elrevia.Together.OpenAPI3.Model.Extension.Performers.IPerformer { }
}
