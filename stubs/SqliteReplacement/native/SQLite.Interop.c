/*
 * Stands in for SQLite.Interop.dll, the native half of System.Data.SQLite 1.0.115.5, which the
 * package ships for linux-x64 only. Built by the build with gcc over the system's libsqlite3
 * (Debian libsqlite3-dev) on any architecture and copied next to the assemblies.
 *
 * The managed assembly imports hashed entry point names (see `monodis --implmap
 * System.Data.SQLite.dll`); each one below is named after that hash and noted with the
 * function the managed code calls it as. Most forward to the sqlite3 function of the same name;
 * the *_interop ones return a string and give its length in bytes through their last argument.
 * Only the entry points that the managed code calls for Entity Framework's connections,
 * commands, readers and transactions are here.
 */
#include <stdint.h>
#include <string.h>
#include <sqlite3.h>

#define EXPORT __attribute__((visibility("default")))

static const char *with_length(const char *p, int *plen)
{
    *plen = p ? (int)strlen(p) : 0;
    return p;
}

/* last_rows_affected(): the rows changed by the last statement; the EF6 provider's insert and
   update commands read it after the statement. */
static void last_rows_affected(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    (void)argc; (void)argv;
    sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context)));
}

/* sqlite3_open_interop(filename, vfsName, flags, extFuncs, out db) */
EXPORT int SIfcfad09d1b0a60ec(const char *filename, const char *vfsName, int flags, int extFuncs, sqlite3 **ppdb)
{
    (void)extFuncs;
    int rc = sqlite3_open_v2(filename, ppdb, flags, (vfsName && *vfsName) ? vfsName : NULL);
    if (rc == SQLITE_OK)
        sqlite3_create_function(*ppdb, "last_rows_affected", 0, SQLITE_UTF8, NULL, last_rows_affected, NULL, NULL);
    return rc;
}

/* sqlite3_close_interop(db) */
EXPORT int SIa1d7e21a548b910c(sqlite3 *db) { return sqlite3_close_v2(db); }

/* sqlite3_prepare_interop(db, sql, nbytes, out stmt, out tail, out tailBytes) */
EXPORT int SIdca7c218fe9393fb(sqlite3 *db, const char *sql, int nbytes, sqlite3_stmt **ppstmt, const char **ptail, int *plen)
{
    int rc = sqlite3_prepare_v2(db, sql, nbytes, ppstmt, ptail);
    if (*ptail == NULL)
        *plen = 0;
    else if (nbytes < 0)
        *plen = (int)strlen(*ptail);
    else
        *plen = nbytes - (int)(*ptail - sql);
    return rc;
}

/* sqlite3_finalize_interop(stmt), sqlite3_reset_interop(stmt), sqlite3_changes_interop(db) */
EXPORT int SIdbbe1b52f304f379(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
EXPORT int SI7a4943591207dd14(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }
EXPORT int SI6e6c544c028b2de9(sqlite3 *db) { return sqlite3_changes(db); }

/* sqlite3_errmsg_interop(db, out len), sqlite3_errstr(rc) */
EXPORT const char *SI9bf461db9bf83c22(sqlite3 *db, int *plen) { return with_length(sqlite3_errmsg(db), plen); }
EXPORT const char *SIdfd4d81e1791b463(int rc) { return sqlite3_errstr(rc); }

/* sqlite3_bind_parameter_name_interop, sqlite3_column_name_interop, sqlite3_column_decltype_interop
   (stmt, index, out len) */
EXPORT const char *SIa9b758d3ae2e9aea(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_bind_parameter_name(s, i), plen); }
EXPORT const char *SI64119fb980b7e962(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_name(s, i), plen); }
EXPORT const char *SI8dd2c969f2a6a31e(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_decltype(s, i), plen); }

/* sqlite3_column_text_interop(stmt, index, out len) */
EXPORT const unsigned char *SIe2cb515ade8c0235(sqlite3_stmt *s, int i, int *plen)
{
    const unsigned char *p = sqlite3_column_text(s, i);
    *plen = sqlite3_column_bytes(s, i);
    return p;
}

/* sqlite3_libversion_number */
EXPORT int SI00b5de0dbe05adc8(void) { return sqlite3_libversion_number(); }

/* sqlite3_config_none / _int / _log share one entry point */
EXPORT int SIa069da76968b7553(int op, void *a, void *b)
{
    switch (op)
    {
    case SQLITE_CONFIG_LOG:
        return sqlite3_config(op, a, b);
    case SQLITE_CONFIG_SINGLETHREAD:
    case SQLITE_CONFIG_MULTITHREAD:
    case SQLITE_CONFIG_SERIALIZED:
        return sqlite3_config(op);
    default:
        return sqlite3_config(op, (int)(intptr_t)a);
    }
}

/* connection: busy timeout and handler, autocommit state, hooks the connection sets and unsets */
EXPORT int SI8e33e5864c547f3f(sqlite3 *db, int ms) { return sqlite3_busy_timeout(db, ms); }
EXPORT void SI4ceb9ee614df7639(sqlite3 *db, int (*cb)(void *, int), void *arg) { sqlite3_busy_handler(db, cb, arg); }
EXPORT int SI3d45b939740dff51(sqlite3 *db) { return sqlite3_get_autocommit(db); }
EXPORT void *SIea4313bfab0cfe57(sqlite3 *db, void (*cb)(void *), void *arg) { return sqlite3_rollback_hook(db, cb, arg); }
EXPORT void *SIfd52d1389825aac4(sqlite3 *db, int (*cb)(void *), void *arg) { return sqlite3_commit_hook(db, cb, arg); }
EXPORT void *SI546abd8b90c0f48d(sqlite3 *db, void (*cb)(void *, int, const char *, const char *, sqlite3_int64), void *arg) { return sqlite3_update_hook(db, cb, arg); }
EXPORT int SI3f8b1cdb4dc92eff(sqlite3 *db, unsigned mask, int (*cb)(unsigned, void *, void *, void *), void *arg) { return sqlite3_trace_v2(db, mask, cb, arg); }
EXPORT int SI2c7820fd77bf7594(sqlite3 *db, int (*cb)(void *, int, const char *, const char *, const char *, const char *), void *arg) { return sqlite3_set_authorizer(db, cb, arg); }
EXPORT void SI0a8f1a0337a9feb7(sqlite3 *db, int n, int (*cb)(void *), void *arg) { sqlite3_progress_handler(db, n, cb, arg); }

/* statements and parameters (bind_int also serves bind_uint, bind_int64 also bind_uint64) */
EXPORT int SI5b7374ef2d63d8eb(sqlite3_stmt *s, int i, double v) { return sqlite3_bind_double(s, i, v); }
EXPORT int SIde347320a2d725fa(sqlite3_stmt *s, int i, int v) { return sqlite3_bind_int(s, i, v); }
EXPORT int SI46481015c7f49c68(sqlite3_stmt *s, int i, sqlite3_int64 v) { return sqlite3_bind_int64(s, i, v); }
EXPORT int SI2bc16556d60ccfcd(sqlite3_stmt *s, int i, const char *p, int n, void (*d)(void *)) { return sqlite3_bind_text(s, i, p, n, d); }
EXPORT int SI31a566678d8c54ab(sqlite3_stmt *s) { return sqlite3_bind_parameter_count(s); }
EXPORT int SIf8ee6276be88ce12(sqlite3_stmt *s) { return sqlite3_column_count(s); }
EXPORT int SI9c6d7cd7b7d38055(sqlite3_stmt *s) { return sqlite3_step(s); }
EXPORT int SIb4089165600bb7f5(sqlite3_stmt *s) { return sqlite3_stmt_readonly(s); }

/* result columns */
EXPORT int SIbff6307869d58daf(sqlite3_stmt *s, int i) { return sqlite3_column_int(s, i); }
EXPORT sqlite3_int64 SIf8364af380546f2d(sqlite3_stmt *s, int i) { return sqlite3_column_int64(s, i); }
EXPORT int SI4983499b64278231(sqlite3_stmt *s, int i) { return sqlite3_column_type(s, i); }
EXPORT const void *SIbc9b0b73a965892b(sqlite3_stmt *s, int i) { return sqlite3_column_blob(s, i); }
EXPORT int SId99ac2a61d035e11(sqlite3_stmt *s, int i) { return sqlite3_column_bytes(s, i); }

/* sqlite3_free */
EXPORT void SIfc350ae509dc2b53(void *p) { sqlite3_free(p); }
