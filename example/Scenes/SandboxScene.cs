namespace Example
{
    public static class SandboxScene
    {
        public static void Build()
        {
        }
    }
}
