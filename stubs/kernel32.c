/* Stand-in for kernel32's global atom table, a part of Windows, built off Windows only for the
   tests. Names come as UTF-8, as .NET passes a string here. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ATOM_COUNT 256

static char *atom_names[ATOM_COUNT];
static int atom_counts[ATOM_COUNT];

uint16_t GlobalFindAtom(const char *name)
{
    for (int i = 0; i < ATOM_COUNT; i++)
    {
        if (atom_names[i] != NULL && strcmp(atom_names[i], name) == 0)
        {
            return (uint16_t)(0xC000 + i);
        }
    }
    return 0;
}

uint16_t GlobalAddAtom(const char *name)
{
    uint16_t atom = GlobalFindAtom(name);
    if (atom != 0)
    {
        atom_counts[atom - 0xC000]++;
        return atom;
    }
    for (int i = 0; i < ATOM_COUNT; i++)
    {
        if (atom_names[i] == NULL)
        {
            atom_names[i] = strdup(name);
            atom_counts[i] = 1;
            return (uint16_t)(0xC000 + i);
        }
    }
    return 0;
}

uint16_t GlobalDeleteAtom(uint16_t atom)
{
    int i = atom - 0xC000;
    if (i < 0 || i >= ATOM_COUNT || atom_names[i] == NULL)
    {
        return atom;
    }
    if (--atom_counts[i] == 0)
    {
        free(atom_names[i]);
        atom_names[i] = NULL;
    }
    return 0;
}
