/* Stand-in for kernel32.dll's WritePrivateProfileString and LocalFree, which Linux does not have.
 * WritePrivateProfileString writes key=value into [section] of an initialization file, creating the
 * file or the section and replacing the key's old value, and keeps the rest of the file. Strings come
 * as UTF-8, as Mono passes them. LocalFree frees what the powrprof stand-in allocated. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *read_file(const char *path, size_t *length)
{
    FILE *in = fopen(path, "rb");
    char *text = NULL;
    *length = 0;
    if (!in)
        return NULL;
    if (fseek(in, 0, SEEK_END) == 0) {
        long size = ftell(in);
        text = size >= 0 ? malloc((size_t)size + 1) : NULL;
        rewind(in);
        if (text)
            *length = fread(text, 1, (size_t)size, in);
    }
    fclose(in);
    return text;
}

static int is_section(const char *line, size_t length, const char *section)
{
    size_t name = strlen(section);
    return length >= name + 2 && line[0] == '[' && line[name + 1] == ']' && strncasecmp(line + 1, section, name) == 0;
}

static int is_key(const char *line, size_t length, const char *key)
{
    size_t name = strlen(key);
    return length > name && line[name] == '=' && strncasecmp(line, key, name) == 0;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section || !key || !value || !path)
        return 0;

    size_t length;
    char *text = read_file(path, &length);
    FILE *out = fopen(path, "wb");
    if (!out) {
        free(text);
        return 0;
    }

    int in_section = 0, written = 0;
    for (size_t start = 0; start < length;) {
        const char *line = text + start;
        const char *newline = memchr(line, '\n', length - start);
        size_t size = newline ? (size_t)(newline - line) + 1 : length - start;
        size_t content = size;
        while (content > 0 && (line[content - 1] == '\n' || line[content - 1] == '\r'))
            content--;
        start += size;

        if (line[0] == '[') {
            if (in_section && !written)
                written = fprintf(out, "%s=%s\r\n", key, value) > 0;
            in_section = is_section(line, content, section);
        } else if (in_section && !written && is_key(line, content, key)) {
            written = fprintf(out, "%s=%s\r\n", key, value) > 0;
            continue;
        }
        fwrite(line, 1, size, out);
        if (!newline)
            fputs("\r\n", out);
    }
    if (!written && !in_section)
        fprintf(out, "[%s]\r\n", section);
    if (!written)
        fprintf(out, "%s=%s\r\n", key, value);

    free(text);
    return fclose(out) == 0;
}

void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}
