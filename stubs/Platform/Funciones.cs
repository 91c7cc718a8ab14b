// Stand-in for the maker's MinetraLib utilities: only the string helper the module calls.
namespace MinetraLib.Utils
{
    public static class Funciones
    {
        /// <summary>
        /// Recorta el texto a Limit caracteres como máximo; si lo recorta, termina en Suffix.
        /// </summary>
        public static string StringLimit(string Text, int Limit, string Suffix)
        {
            if (Text == null || Text.Length <= Limit) return Text;
            Suffix = Suffix ?? string.Empty;
            return Text.Substring(0, System.Math.Max(0, Limit - Suffix.Length)) + Suffix;
        }
    }
}
