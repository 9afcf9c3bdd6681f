// Stand-in for Stan's Assets' SA.Common.Util.IdFactory: a new id on each read.
namespace SA.Common.Util
{
    public static class IdFactory
    {
        static int lastId = 0;

        public static int NextId
        {
            get { return ++lastId; }
        }
    }
}
