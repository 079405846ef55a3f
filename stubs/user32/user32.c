/* Stand-in for Windows' user32.dll, of which SPLGen calls only ShowWindow (Form1's Main, on the
   {kwyjibo} start). Built by src/SPLGen.csproj with gcc as libuser32.so beside SPLGen.exe, where
   Mono finds it for "user32.dll". There are no window handles to hide here: it does nothing and
   returns 0, "the window was hidden before". */
int ShowWindow( void *hWnd, int nCmdShow )
{
    return 0;
}
