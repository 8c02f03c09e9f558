// Stand-in for the framework's Config (kairo.common.cfg): the base of cfg.MyConfig, holding only
// the settings that MyConfig does not set itself.
namespace kairo.common.cfg
{
    public class Config
    {
        /// <summary>The two kinds of save that each slot holds, as TitleForm browses them.</summary>
        public const int SAVE_NUM = 2;
        public const int SAVE_TYPE_CONTINUE = 0;
        public const int SAVE_TYPE_NEW = 1;

        /// <summary>The game's site.</summary>
        public const string URL_SITE = "https://homepage.example/";
    }
}
