/* Stands in for the maker's native Windows library TrimInValidChar.dll, which BLL_BookSendFailed
   calls through DllImport. Built with gcc into libTrimInValidChar.so, the name under which Mono finds
   "TrimInValidChar.dll". Written from its callers: a character that HTML documents forbid (the
   control characters other than TAB, CR and LF, and DEL) is invalid; CR and LF count as invalid only
   when enterLineValid is set. Mono hands the strings over as UTF-8, whose multi-byte sequences never
   hold these single bytes. */

static int IsInValid(unsigned char c, int enterLineValid)
{
    if (c == '\r' || c == '\n')
        return enterLineValid;
    return (c < 0x20 && c != '\t') || c == 0x7F;
}

/* 1 when source holds an invalid character, else 0. */
int IsContainInValidChar(const char *source, int enterLineValid)
{
    for (; source != 0 && *source; source++)
        if (IsInValid((unsigned char)*source, enterLineValid))
            return 1;
    return 0;
}

/* Replaces each invalid character of source in place with targetChar; gives the number replaced. */
int ReplaceInValidChar(char *source, int enterLineValid, char targetChar)
{
    int count = 0;
    for (; source != 0 && *source; source++)
        if (IsInValid((unsigned char)*source, enterLineValid))
        {
            *source = targetChar;
            count++;
        }
    return count;
}
