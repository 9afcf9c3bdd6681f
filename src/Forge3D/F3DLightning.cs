namespace Forge3D
{
    /// <summary>
    /// A lightning beam: fired like F3DBeam, and also drawn by hand as a ray of a given length (the
    /// healer's repair ray, which sets its rotation and length every frame).
    /// </summary>
    public class F3DLightning : F3DBeam
    {
        public void ApplyLenght(float length)
        {
            SetLength(length);
        }
    }
}
