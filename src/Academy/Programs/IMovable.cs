
/*
 * Contract for an object that moves and rotates by a float amount, with settable speeds.
 */
namespace Renlelor.Academy.Programs
{
    public interface IMovable
    {
        float MoveSpeed { get; set; }
        float RotateSpeed { get; set; }

        void Move(float v);

        void Rotate(float v);
    }
}
