namespace Example
{
    public static class CourseScenes
    {
        public static void BuildAssembly()
        {
        }

        public static void BuildGameLevel()
        {
        }
    }
}
