namespace SkyWarProto
{
    /// <summary>
    /// Result codes of the DR buffers and of every generated pack/unpack. DR_NO_ERROR must stay 0:
    /// the generated code assigns it through an int and tests results with != 0.
    /// </summary>
    public class DrError
    {
        public enum ErrorType
        {
            DR_NO_ERROR = 0,
            DR_ERROR_NO_SPACE_FOR_WRITE = 1,   // the value does not fit in the rest of the buffer
            DR_ERROR_NO_DATA_FOR_READ = 2,     // the buffer ends before the value does
            DR_ERROR_STRING_TOO_LONG = 3       // longer than the field's max length (NUL included)
        }
    }
}
