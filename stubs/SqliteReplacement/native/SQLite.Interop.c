/*
 * Stands in for SQLite.Interop.dll, the native half of System.Data.SQLite 1.0.115.5, which the
 * package ships for linux-x64 only. Built by the build with gcc over the system's libsqlite3
 * (Debian libsqlite3-dev) on any architecture and copied next to the assemblies.
 *
 * The managed assembly imports hashed entry point names (see `monodis --implmap
 * System.Data.SQLite.dll`); each one below is named after that hash and noted with the
 * function the managed code calls it as. Most forward to the sqlite3 function of the same name;
 * the *_interop ones return a string and give its length in bytes through their last argument.
 * Only the entry points that the managed code reaches for a connection, its commands, readers,
 * transactions and functions are here.
 */
#include <stdint.h>
#include <string.h>
#include <sqlite3.h>

#define EXPORT __attribute__((visibility("default")))

static int utf16_bytes(const void *p)
{
    const uint16_t *s = (const uint16_t *)p;
    int n = 0;
    if (!s) return 0;
    while (s[n]) n++;
    return n * 2;
}

static const char *with_length(const char *p, int *plen)
{
    *plen = p ? (int)strlen(p) : 0;
    return p;
}

static const void *with_length16(const void *p, int *plen)
{
    *plen = utf16_bytes(p);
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

/* sqlite3_errmsg_interop(db, out len) */
EXPORT const char *SI9bf461db9bf83c22(sqlite3 *db, int *plen) { return with_length(sqlite3_errmsg(db), plen); }

/* column and parameter names and types, with their lengths */
EXPORT const char *SIa9b758d3ae2e9aea(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_bind_parameter_name(s, i), plen); }
EXPORT const char *SI7da3b9691a73b4a2(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_database_name(s, i), plen); }
EXPORT const void *SIeea5cda6d9846aa5(sqlite3_stmt *s, int i, int *plen) { return with_length16(sqlite3_column_database_name16(s, i), plen); }
EXPORT const char *SI8dd2c969f2a6a31e(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_decltype(s, i), plen); }
EXPORT const void *SI9ea49276dcf9849f(sqlite3_stmt *s, int i, int *plen) { return with_length16(sqlite3_column_decltype16(s, i), plen); }
EXPORT const char *SI64119fb980b7e962(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_name(s, i), plen); }
EXPORT const void *SIc5d5610a73781fac(sqlite3_stmt *s, int i, int *plen) { return with_length16(sqlite3_column_name16(s, i), plen); }
EXPORT const char *SIdeb28053ce71d5b4(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_origin_name(s, i), plen); }
EXPORT const void *SI57335d3e329eea8d(sqlite3_stmt *s, int i, int *plen) { return with_length16(sqlite3_column_origin_name16(s, i), plen); }
EXPORT const char *SI0fe7fecb92f1b44b(sqlite3_stmt *s, int i, int *plen) { return with_length(sqlite3_column_table_name(s, i), plen); }
EXPORT const void *SI72b05b1ad5f34d61(sqlite3_stmt *s, int i, int *plen) { return with_length16(sqlite3_column_table_name16(s, i), plen); }

/* sqlite3_column_text_interop / text16_interop, sqlite3_value_text_interop / text16_interop */
EXPORT const unsigned char *SIe2cb515ade8c0235(sqlite3_stmt *s, int i, int *plen)
{
    const unsigned char *p = sqlite3_column_text(s, i);
    *plen = sqlite3_column_bytes(s, i);
    return p;
}
EXPORT const void *SIb84ee16d149e7562(sqlite3_stmt *s, int i, int *plen)
{
    const void *p = sqlite3_column_text16(s, i);
    *plen = sqlite3_column_bytes16(s, i);
    return p;
}
EXPORT const unsigned char *SI013768ea228eaf06(sqlite3_value *v, int *plen)
{
    const unsigned char *p = sqlite3_value_text(v);
    *plen = sqlite3_value_bytes(v);
    return p;
}
EXPORT const void *SIa8e1a742a358dc07(sqlite3_value *v, int *plen)
{
    const void *p = sqlite3_value_text16(v);
    *plen = sqlite3_value_bytes16(v);
    return p;
}

/* sqlite3_table_column_metadata_interop(db, dbName, tableName, columnName, out dataType,
   out collSeq, out notNull, out primaryKey, out autoInc, out dataTypeLength, out collSeqLength) */
EXPORT int SIc8c63d94dd03040b(sqlite3 *db, const char *dbName, const char *tableName, const char *columnName,
                              const char **pdataType, const char **pcollSeq, int *pnotNull, int *pprimaryKey,
                              int *pautoInc, int *pdtLen, int *pcsLen)
{
    int rc = sqlite3_table_column_metadata(db, dbName, tableName, columnName, pdataType, pcollSeq, pnotNull, pprimaryKey, pautoInc);
    *pdtLen = (rc == SQLITE_OK && *pdataType) ? (int)strlen(*pdataType) : 0;
    *pcsLen = (rc == SQLITE_OK && *pcollSeq) ? (int)strlen(*pcollSeq) : 0;
    return rc;
}

/* sqlite3_create_function_interop(db, name, nArg, eTextRep, pvUser, func, step, final, needCollSeq) */
EXPORT int SIb391996b7b633820(sqlite3 *db, const char *name, int nArg, int eTextRep, void *pvUser,
                              void (*xFunc)(sqlite3_context *, int, sqlite3_value **),
                              void (*xStep)(sqlite3_context *, int, sqlite3_value **),
                              void (*xFinal)(sqlite3_context *), int needCollSeq)
{
    (void)needCollSeq;
    return sqlite3_create_function(db, name, nArg, eTextRep, pvUser, xFunc, xStep, xFinal);
}

/* versions and compile options */
EXPORT const char *SI075258fe7332f5c9(void) { return "1.0.115.5"; } /* interop_libversion */
EXPORT const char *SIab3ed5feb3c43f0c(void) { return sqlite3_sourceid(); } /* interop_sourceid */
EXPORT int SIada7f27769d7f95b(const char *name) { return sqlite3_compileoption_used(name); }
EXPORT const char *SIc2d8715ee8c9e908(int n) { return sqlite3_compileoption_get(n); }
EXPORT const char *SI32b0162a49ae8729(void) { return sqlite3_libversion(); }
EXPORT int SI00b5de0dbe05adc8(void) { return sqlite3_libversion_number(); }
EXPORT const char *SI609efcf96ea8408a(void) { return sqlite3_sourceid(); }
EXPORT int SIa26b8e5116b7d93b(const char *name) { return sqlite3_compileoption_used(name); }
EXPORT const char *SIc3b0ae4f7a27b7a8(int n) { return sqlite3_compileoption_get(n); }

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

/* sqlite3_db_config_charptr / _int_refint / _intptr_two_ints share one entry point */
EXPORT int SIf4199c70bfb81a15(sqlite3 *db, int op, void *a, void *b, int c)
{
    switch (op)
    {
    case SQLITE_DBCONFIG_MAINDBNAME:
        return sqlite3_db_config(db, op, a);
    case SQLITE_DBCONFIG_LOOKASIDE:
        return sqlite3_db_config(db, op, a, (int)(intptr_t)b, c);
    default:
        return sqlite3_db_config(db, op, (int)(intptr_t)a, (int *)b);
    }
}

/* connection */
EXPORT int SI8e33e5864c547f3f(sqlite3 *db, int ms) { return sqlite3_busy_timeout(db, ms); }
EXPORT void SI3723ba2973e3b57b(sqlite3 *db) { sqlite3_interrupt(db); }
EXPORT sqlite3_int64 SI3f596ca698b243fc(sqlite3 *db) { return sqlite3_last_insert_rowid(db); }
EXPORT int SIf216ef3874529d42(sqlite3 *db) { return sqlite3_changes(db); }
EXPORT int SI3d45b939740dff51(sqlite3 *db) { return sqlite3_get_autocommit(db); }
EXPORT int SI07646c0ac405baf1(sqlite3 *db, int onoff) { return sqlite3_extended_result_codes(db, onoff); }
EXPORT int SI45d842f2d2322061(sqlite3 *db) { return sqlite3_errcode(db); }
EXPORT int SI03ee1370ff2172fd(sqlite3 *db) { return sqlite3_extended_errcode(db); }
EXPORT const char *SIdfd4d81e1791b463(int rc) { return sqlite3_errstr(rc); }
EXPORT const char *SI61a330d2e855b61b(sqlite3 *db, const char *name) { return sqlite3_db_filename(db, name); }
EXPORT int SI989b06a5a9b937fe(sqlite3 *db, const char *name) { return sqlite3_db_readonly(db, name); }
EXPORT int SI768767362ea03a94(int enable) { return sqlite3_enable_shared_cache(enable); }
EXPORT int SIa62692883d0c456a(void) { return sqlite3_shutdown(); }
EXPORT int SI6d14611bb8b2c8bc(int n) { return sqlite3_release_memory(n); }
EXPORT int SIe68a75d48671c8a5(sqlite3 *db) { return sqlite3_db_release_memory(db); }
EXPORT sqlite3_int64 SIc001296960f3e921(void) { return sqlite3_memory_used(); }
EXPORT sqlite3_int64 SI919f742193b92a4b(int reset) { return sqlite3_memory_highwater(reset); }
EXPORT sqlite3_stmt *SIae9562605f0b7c06(sqlite3 *db, sqlite3_stmt *s) { return sqlite3_next_stmt(db, s); }
EXPORT int SIdba35b6dcb77d463(sqlite3 *db, const char *sql, void *callback, void *arg, char **perrmsg)
{
    return sqlite3_exec(db, sql, (int (*)(void *, int, char **, char **))callback, arg, perrmsg);
}
EXPORT int SI0e7c9abcb195c68c(sqlite3 *db, int id, int value) { return sqlite3_limit(db, id, value); }
EXPORT void *SIea4313bfab0cfe57(sqlite3 *db, void (*cb)(void *), void *arg) { return sqlite3_rollback_hook(db, cb, arg); }
EXPORT void *SIfd52d1389825aac4(sqlite3 *db, int (*cb)(void *), void *arg) { return sqlite3_commit_hook(db, cb, arg); }
EXPORT void *SI546abd8b90c0f48d(sqlite3 *db, void (*cb)(void *, int, const char *, const char *, sqlite3_int64), void *arg) { return sqlite3_update_hook(db, cb, arg); }
EXPORT void SI4ceb9ee614df7639(sqlite3 *db, int (*cb)(void *, int), void *arg) { sqlite3_busy_handler(db, cb, arg); }

/* statements and parameters */
EXPORT int SIa3401e98cbad673e(sqlite3_stmt *s) { return sqlite3_clear_bindings(s); }
EXPORT int SId6deafdcc0c75049(sqlite3_stmt *s, int i, const void *p, int n, void (*d)(void *)) { return sqlite3_bind_blob(s, i, p, n, d); }
EXPORT int SI5b7374ef2d63d8eb(sqlite3_stmt *s, int i, double v) { return sqlite3_bind_double(s, i, v); }
EXPORT int SIde347320a2d725fa(sqlite3_stmt *s, int i, int v) { return sqlite3_bind_int(s, i, v); }
EXPORT int SI46481015c7f49c68(sqlite3_stmt *s, int i, sqlite3_int64 v) { return sqlite3_bind_int64(s, i, v); }
EXPORT int SIa618e7f1e95b5c32(sqlite3_stmt *s, int i) { return sqlite3_bind_null(s, i); }
EXPORT int SI2bc16556d60ccfcd(sqlite3_stmt *s, int i, const char *p, int n, void (*d)(void *)) { return sqlite3_bind_text(s, i, p, n, d); }
EXPORT int SI462a496f3247faf2(sqlite3_stmt *s, int i, const void *p, int n, void (*d)(void *)) { return sqlite3_bind_text16(s, i, p, n, d); }
EXPORT int SI31a566678d8c54ab(sqlite3_stmt *s) { return sqlite3_bind_parameter_count(s); }
EXPORT int SIb3f045f05d2d1b0e(sqlite3_stmt *s, const char *name) { return sqlite3_bind_parameter_index(s, name); }
EXPORT int SIf8ee6276be88ce12(sqlite3_stmt *s) { return sqlite3_column_count(s); }
EXPORT int SI9c6d7cd7b7d38055(sqlite3_stmt *s) { return sqlite3_step(s); }
EXPORT int SIb4089165600bb7f5(sqlite3_stmt *s) { return sqlite3_stmt_readonly(s); }
EXPORT sqlite3 *SI7f41c842e0d89557(sqlite3_stmt *s) { return sqlite3_db_handle(s); }

/* result columns */
EXPORT double SIa3f7b31190ce0815(sqlite3_stmt *s, int i) { return sqlite3_column_double(s, i); }
EXPORT int SIbff6307869d58daf(sqlite3_stmt *s, int i) { return sqlite3_column_int(s, i); }
EXPORT sqlite3_int64 SIf8364af380546f2d(sqlite3_stmt *s, int i) { return sqlite3_column_int64(s, i); }
EXPORT const void *SIbc9b0b73a965892b(sqlite3_stmt *s, int i) { return sqlite3_column_blob(s, i); }
EXPORT int SId99ac2a61d035e11(sqlite3_stmt *s, int i) { return sqlite3_column_bytes(s, i); }
EXPORT int SI989b754accd7cddf(sqlite3_stmt *s, int i) { return sqlite3_column_bytes16(s, i); }
EXPORT int SI4983499b64278231(sqlite3_stmt *s, int i) { return sqlite3_column_type(s, i); }

/* function arguments and results */
EXPORT const void *SI4abff63f9a080046(sqlite3_value *v) { return sqlite3_value_blob(v); }
EXPORT int SIea8388f7613ed158(sqlite3_value *v) { return sqlite3_value_bytes(v); }
EXPORT int SIe7632ce587b97772(sqlite3_value *v) { return sqlite3_value_bytes16(v); }
EXPORT double SI863e1ae0679961f5(sqlite3_value *v) { return sqlite3_value_double(v); }
EXPORT int SIf356c1132676af25(sqlite3_value *v) { return sqlite3_value_int(v); }
EXPORT sqlite3_int64 SIe57aa77c8884d3f9(sqlite3_value *v) { return sqlite3_value_int64(v); }
EXPORT int SIa0f9dd1158cbfb0c(sqlite3_value *v) { return sqlite3_value_type(v); }
EXPORT void SIfca3960780d005fa(sqlite3_context *c, const void *p, int n, void (*d)(void *)) { sqlite3_result_blob(c, p, n, d); }
EXPORT void SI24bb313f312e2857(sqlite3_context *c, double v) { sqlite3_result_double(c, v); }
EXPORT void SIca6f27da046939cc(sqlite3_context *c, const char *p, int n) { sqlite3_result_error(c, p, n); }
EXPORT void SI633e1c91fb9a8aa1(sqlite3_context *c, int rc) { sqlite3_result_error_code(c, rc); }
EXPORT void SI23e7cf9c8e559e93(sqlite3_context *c, sqlite3_value *v) { sqlite3_result_value(c, v); }
EXPORT void SIcd6b4ac0aeff7202(sqlite3_context *c, int v) { sqlite3_result_int(c, v); }
EXPORT void SI1527d54f96ad891e(sqlite3_context *c, sqlite3_int64 v) { sqlite3_result_int64(c, v); }
EXPORT void SI21d24eac30bb9014(sqlite3_context *c) { sqlite3_result_null(c); }
EXPORT void SI9196a02c851acbfb(sqlite3_context *c, const char *p, int n, void (*d)(void *)) { sqlite3_result_text(c, p, n, d); }
EXPORT void *SI79f6c64948ab63d2(sqlite3_context *c, int n) { return sqlite3_aggregate_context(c, n); }

/* memory */
EXPORT void *SIf8a71e249d9c661f(int n) { return sqlite3_malloc(n); }
EXPORT void *SI6e539204336d5b4b(sqlite3_uint64 n) { return sqlite3_malloc64(n); }
EXPORT void *SI19b2677a019ab7ab(void *p, int n) { return sqlite3_realloc(p, n); }
EXPORT void *SI4bf5a93645714882(void *p, sqlite3_uint64 n) { return sqlite3_realloc64(p, n); }
EXPORT sqlite3_uint64 SI8a3a9f59ab5f24ee(void *p) { return sqlite3_msize(p); }
EXPORT int SI24f5c83eaddd65e8(void *p) { return (int)sqlite3_msize(p); } /* sqlite3_malloc_size_interop */
EXPORT void SIfc350ae509dc2b53(void *p) { sqlite3_free(p); }

/* hooks the managed connection sets and unsets */
EXPORT void *SI824276b89178ecbe(sqlite3 *db, void (*cb)(void *, const char *), void *arg) { return sqlite3_trace(db, cb, arg); }
EXPORT int SI2c7820fd77bf7594(sqlite3 *db, int (*cb)(void *, int, const char *, const char *, const char *, const char *), void *arg) { return sqlite3_set_authorizer(db, cb, arg); }
EXPORT void SI0a8f1a0337a9feb7(sqlite3 *db, int n, int (*cb)(void *), void *arg) { sqlite3_progress_handler(db, n, cb, arg); }
EXPORT int SI3f8b1cdb4dc92eff(sqlite3 *db, unsigned mask, int (*cb)(unsigned, void *, void *, void *), void *arg) { return sqlite3_trace_v2(db, mask, cb, arg); }
