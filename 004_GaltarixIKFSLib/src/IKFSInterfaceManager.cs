/*
 * Contract whose only member supplies the IKFSInterface that all managers are reached from.
 */
namespace Galtarix.IKFSLib
{
    public interface IKFSInterfaceManager
    {
        IKFSInterface KFSInterface { get; }
    }
}
