/*
 * Contract for tag actions: each performs a read or a write and returns whether it succeeded.
 */
namespace GarteVia.communication
{
    public interface IAction
    {
        bool doRead(EntityBase entity0);
        bool doWrite(EntityBase entity0);
    }
}
