// Stand-in for NASA.CONSOFT.WinForms.BaseMenuOptions (the maker's base of a module's menu options): keeps the menu
// key that the shell passes and lets the module perform it.
namespace NASA.CONSOFT.WinForms
{
	public abstract class BaseMenuOptions
	{
		protected BaseMenuOptions(string MenuOptionKeys) { OptionKeys = MenuOptionKeys; }

		public string OptionKeys { get; }

		public abstract void PerformOption();
	}
}
