// Stand-in for DevToDev's TutorialState: step numbers with a special meaning.
namespace DevToDev
{
    public static class TutorialState
    {
        public const int Finish = -2;
    }
}
