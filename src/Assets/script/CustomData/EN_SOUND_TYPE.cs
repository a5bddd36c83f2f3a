public enum EN_SOUND_TYPE
{
    NonStop
}
