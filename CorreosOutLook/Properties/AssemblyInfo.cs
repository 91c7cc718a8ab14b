// Las pruebas leen el nombre del archivo de configuración de Properties.Resources (interno).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CorreosOutLook.Tests")]
