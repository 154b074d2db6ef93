/* Stand-in for powrprof.dll, the Windows power-scheme functions, which Linux does not have. It knows
 * the Balanced and Power saver schemes; the active one starts as Balanced and lasts for the process. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_MORE_DATA 234

typedef struct { uint32_t data1; uint16_t data2; uint16_t data3; uint8_t data4[8]; } GUID;

static const struct { GUID id; const char *name; } schemes[] = {
    { { 0x381b4222, 0xf694, 0x41f0, { 0x96, 0x85, 0xff, 0x5b, 0xb2, 0x60, 0xdf, 0x2e } }, "Balanced" },
    { { 0xa1841308, 0x3541, 0x4fab, { 0xbc, 0x81, 0xf7, 0x15, 0x56, 0xf2, 0x0b, 0x4a } }, "Power saver" },
};

static int active;

static int find_scheme(const GUID *scheme)
{
    for (int i = 0; scheme && i < (int)(sizeof schemes / sizeof schemes[0]); i++)
        if (memcmp(scheme, &schemes[i].id, sizeof(GUID)) == 0)
            return i;
    return -1;
}

/* Hands back a newly allocated copy of the active scheme's GUID. */
uint32_t PowerGetActiveScheme(void *root_power_key, GUID **active_policy_guid)
{
    GUID *copy = malloc(sizeof *copy);
    if (!copy)
        return ERROR_NOT_ENOUGH_MEMORY;
    *copy = schemes[active].id;
    *active_policy_guid = copy;
    return ERROR_SUCCESS;
}

uint32_t PowerSetActiveScheme(void *root_power_key, const GUID *scheme)
{
    int found = find_scheme(scheme);
    if (found < 0)
        return ERROR_FILE_NOT_FOUND;
    active = found;
    return ERROR_SUCCESS;
}

/* Writes the scheme's name as UTF-16 into buffer, or only the bytes it needs where buffer is NULL. */
uint32_t PowerReadFriendlyName(void *root_power_key, const GUID *scheme, const GUID *sub_group,
                               const GUID *setting, uint8_t *buffer, uint32_t *buffer_size)
{
    int found = find_scheme(scheme);
    if (found < 0)
        return ERROR_FILE_NOT_FOUND;
    const char *name = schemes[found].name;
    uint32_t needed = (uint32_t)(strlen(name) + 1) * 2;
    if (buffer && *buffer_size < needed) {
        *buffer_size = needed;
        return ERROR_MORE_DATA;
    }
    *buffer_size = needed;
    for (uint32_t i = 0; buffer && i < needed / 2; i++) {
        buffer[2 * i] = (uint8_t)name[i];
        buffer[2 * i + 1] = 0;
    }
    return ERROR_SUCCESS;
}
