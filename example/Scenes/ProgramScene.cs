namespace Example
{
    public static class ProgramScene
    {
        public static void Build()
        {
        }
    }
}
