/// <summary>
/// Ids of the skill templates that the client treats specially.
/// </summary>
public static class SKILL
{
    public const int TDHS = 1;
    public const int SONG_LONG_VO_DANG = 2;
    public const int TIEN_THAN_KI = 3;
    public const int CHIU_PHO_CO_THE = 4;
    public const int HACH_NUOT = 5;
    public const int GIAM_TOC_DO = 6;
    public const int VU_NO_CUOI_CUNG = 7;
    public const int BUFF_KHIEN_NANG_LUONG = 19;
    public const int NANG_LUONG_KEP = 21;
}
