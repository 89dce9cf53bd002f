// The namespace ALSSensors imports; it takes no type from it.
namespace DllImportSample
{
}
