// Stand-in for the kernel header's column-type codes (tagDbSchemaType), which KernelV3_PE writes into the
// column buffer it passes to the CreateTable callback (Database.CreateTable). The header is absent: the codes
// are numbered in the order Database.cs lists them, and the kernel stand-in (stubs/kernel) uses the same
// numbers.
namespace PanelExpress
{
    public enum tagDbSchemaType
    {
        wBit, wUnsignedBit, wDIO, wUnsignedDIO, wLongDoubleBit, wWord, wUnsignedWord, wLongWord,
        wUnsignedLongWord, wDword, wDwordBitArray, wSignedBit, wSignedWord, wSignedDwordBitArray,
        wDwordAsWordConvert, wSlotIndexAccessBit, wSlotIndexAccessWord, wSignedLongWord, wSignedDIO,
        wSignedDword, wBcdDwordAsDword, wSlotIndexAccess, wFloat, wDouble, wAsciiString2, wUnicodeString2,
        wDateTime, wDateTime_Sub, wDateTimeString
    }
}
