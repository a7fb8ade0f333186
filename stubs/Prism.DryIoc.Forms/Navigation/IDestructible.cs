// Stand-in for Prism's IDestructible: called on the view model of a page popped off its stack.
namespace Prism.Navigation
{
    public interface IDestructible
    {
        void Destroy();
    }
}
