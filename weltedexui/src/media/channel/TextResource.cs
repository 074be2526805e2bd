/*
 * Holds three shared static message strings used by the channel media UI.
 */
namespace weltedex.ui.media.channel
{
    public class TextResource
    {
        static public string MESSAGE_1 = "재생할 수 없는 코덱 입니다 : ";
        static public string MESSAGE_2 = "해당 파일을 재생할 수 없습니다.";
        static public string MESSAGE_3 = "해당 서버에 접속할 수 없습니다.";
    }
}
