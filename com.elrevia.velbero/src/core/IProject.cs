/*
 * Project under analysis: its name and language code, its log, its declarations, and a model that
 * can be fetched and then released with forgetModel.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IProject
	{
		string getProjectName();
		int getProjectLanguage();
		void setProjectName(string projectName);
		ILog getLog();
		com.elrevia.velbero.apt.AptDeclaration[] getDeclarations();
		bool isFull();
		com.elrevia.velbero.apt.AptModel getModel();
		void forgetModel();
	}
}
