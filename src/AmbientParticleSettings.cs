public class AmbientParticleSettings
{
    public float minSize;               // node in our xml = p1
    public float maxSize;               // node in our xml = p2
    public float minEmission;           // node in our xml = p3
    public float maxEmission;           // node in our xml = p4
}
