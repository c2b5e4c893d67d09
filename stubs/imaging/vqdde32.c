/* Stand-in for VQDDE32.DLL, the VisiQuick interface library (VisiQuickBridge): records each call
 * it receives, one line per call, in VQDDE32.log in the current directory. Built as a shared
 * library named VQDDE32.DLL; put beside TelteTia.exe, where Mono finds the DllImport by that name. */
#include <stdio.h>

static int record(const char *call, const char *value)
{
	FILE *f = fopen("VQDDE32.log", "a");
	if (!f) return -1;
	fprintf(f, "%s %s\n", call, value ? value : "");
	fclose(f);
	return 0;
}

int VISI_INITI(const char *ini, void *procmsgs, void *prevwnd)
{
	return record("VISI_INITI", ini);
}

int VISI_COMMAND(const char *cmd)
{
	return record("VISI_COMMAND", cmd);
}
