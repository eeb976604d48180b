// Stand-in for the capture system's Galtarix.Kacui.OleApiBase, an interface the API only names.
namespace Galtarix.Kacui
{
    public interface OleApiBase { }
}
