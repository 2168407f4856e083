/*
 * Stand-in for the native 360 pay SDK (Qh360Sdk\x86\360Lysdk.dll, Qh360Sdk\x64\360Lysdk64.dll) that
 * Torlavex.Qh360Sdk imports. The real SDK talks to 360's payment servers; this plain stand-in keeps the
 * calls and the struct layouts 008 marshals so that the project's code runs here. An order is answered with a
 * QR payload made from that order, and every order stays unpaid: no payment ever arrives, so no pay status
 * change is reported. Its task centre holds no tasks. Mono loads it for both DLL names through the dllmap in
 * Torlavex.Qh360Sdk/Torlavex.Qh360Sdk.dll.config. Built by build.sh beside it.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#if defined(__i386__)
#define SDK360_CALL __attribute__((stdcall))
#else
#define SDK360_CALL
#endif

typedef uint16_t wchar16; /* the SDK's UTF-16 WCHAR (wchar_t is 4 bytes on Linux) */

#pragma pack(push, 1)
typedef struct {
    uint32_t dwSize;
    wchar16 wszAppId[128];
    uint64_t u64Qid;
} SDK360_LIB_INFO;

typedef struct {
    uint32_t dwSize;
    wchar16 wszOrderId[40];
    uint32_t dwAmount;
    int64_t tOrderCreateTime;
    wchar16 wszUserId[40];
    wchar16 wszProductId[40];
    wchar16 wszProductDescription[400];
    uint32_t dwDeductionOnOff;
    uint32_t dwDeductionType;
    uint32_t dwDeductionPeriod;
    uint32_t dwDeductionAmount;
    wchar16 wszFirstDeductionTime[11];
} SDK360_ORDER_REQ;
#pragma pack(pop)

/* default packing, as 008 marshals OderResponse */
typedef struct {
    uint32_t dwSize;
    uint32_t dwTicket;
    uint32_t nErrno;
    wchar16 wszMsg[128];
    wchar16 wszQrCode[2048];
    uint32_t dwAmount;
    int64_t tExpireTime;
    uint32_t dwLive;
    wchar16 wszTraceId[33];
} SDK360_ORDER_REP;

typedef void (SDK360_CALL *SDK360_ORDERRESULT_CALLBACK)(uint32_t dwTicket, SDK360_ORDER_REP *fpOrderResponse);
typedef void (SDK360_CALL *SDK360_PAYSTATUS_CALLBACK)(uint32_t dwTicket, int32_t iOrderStatus, int32_t iPayChannel);

enum { ERR_OK = 0, ERR_NOT_INIT = 1, ERR_PARAM = 2, ERR_NOT_FOUND = 3 };
enum { STATUS_WAIT_PAY = 10, STATUS_CANCELLED = 60 };
#define ORDER_LIFETIME_SECONDS (2 * 60 * 60)

typedef struct order {
    uint32_t ticket;
    int status;
    struct order *next;
} order;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_initialized;
static wchar16 g_appId[128];
static uint64_t g_qid;
static uint32_t g_lastTicket;
static order *g_orders;

/* appends ASCII text to a UTF-16 buffer of cap chars, always NUL-terminated */
static size_t put_a(wchar16 *dst, size_t pos, size_t cap, const char *s)
{
    while (*s && pos + 1 < cap) dst[pos++] = (unsigned char)*s++;
    dst[pos] = 0;
    return pos;
}

/* appends a UTF-16 field of at most max chars */
static size_t put_w(wchar16 *dst, size_t pos, size_t cap, const wchar16 *s, size_t max)
{
    for (size_t i = 0; i < max && s[i] && pos + 1 < cap; i++) dst[pos++] = s[i];
    dst[pos] = 0;
    return pos;
}

static size_t put_u(wchar16 *dst, size_t pos, size_t cap, unsigned long long v)
{
    char buf[24];
    snprintf(buf, sizeof buf, "%llu", v);
    return put_a(dst, pos, cap, buf);
}

static void free_orders(void)
{
    while (g_orders) {
        order *o = g_orders;
        g_orders = o->next;
        free(o);
    }
}

SDK360_CALL int SDK360_Init(SDK360_LIB_INFO *pEnvInfo)
{
    if (!pEnvInfo || pEnvInfo->dwSize != sizeof *pEnvInfo || !pEnvInfo->wszAppId[0]) return ERR_PARAM;
    pthread_mutex_lock(&g_lock);
    memcpy(g_appId, pEnvInfo->wszAppId, sizeof g_appId);
    g_appId[127] = 0;
    g_qid = pEnvInfo->u64Qid;
    g_initialized = 1;
    pthread_mutex_unlock(&g_lock);
    return ERR_OK;
}

SDK360_CALL int SDK360_UnInit(void)
{
    pthread_mutex_lock(&g_lock);
    g_initialized = 0;
    free_orders();
    pthread_mutex_unlock(&g_lock);
    return ERR_OK;
}

/* records the order and fills its answer; returns the ticket, 0 when the order was refused */
static uint32_t place_order(const SDK360_ORDER_REQ *req, SDK360_ORDER_REP *rep)
{
    memset(rep, 0, sizeof *rep);
    rep->dwSize = sizeof *rep;
    pthread_mutex_lock(&g_lock);
    order *o = NULL;
    if (!g_initialized) {
        rep->nErrno = ERR_NOT_INIT;
        put_a(rep->wszMsg, 0, 128, "sdk not initialized");
    } else if (!req || req->dwSize != sizeof *req || !req->wszOrderId[0]) {
        rep->nErrno = ERR_PARAM;
        put_a(rep->wszMsg, 0, 128, "invalid order request");
    } else if (!(o = malloc(sizeof *o))) {
        rep->nErrno = ERR_PARAM;
        put_a(rep->wszMsg, 0, 128, "out of memory");
    }
    if (rep->nErrno != ERR_OK) {
        pthread_mutex_unlock(&g_lock);
        return 0;
    }
    o->ticket = ++g_lastTicket;
    o->status = STATUS_WAIT_PAY;
    o->next = g_orders;
    g_orders = o;

    time_t now = time(NULL);
    rep->dwTicket = o->ticket;
    rep->dwAmount = req->dwAmount;
    rep->tExpireTime = (int64_t)now + ORDER_LIFETIME_SECONDS;
    put_a(rep->wszMsg, 0, 128, "ok");

    wchar16 *q = rep->wszQrCode;
    size_t n = put_a(q, 0, 2048, "qh360sdk-stub://pay?ticket=");
    n = put_u(q, n, 2048, o->ticket);
    n = put_a(q, n, 2048, "&app_id=");
    n = put_w(q, n, 2048, g_appId, 128);
    n = put_a(q, n, 2048, "&qid=");
    n = put_u(q, n, 2048, g_qid);
    n = put_a(q, n, 2048, "&order_id=");
    n = put_w(q, n, 2048, req->wszOrderId, 40);
    n = put_a(q, n, 2048, "&user_id=");
    n = put_w(q, n, 2048, req->wszUserId, 40);
    n = put_a(q, n, 2048, "&product_id=");
    n = put_w(q, n, 2048, req->wszProductId, 40);
    n = put_a(q, n, 2048, "&amount=");
    n = put_u(q, n, 2048, req->dwAmount);
    if (req->dwDeductionOnOff == 1) {
        n = put_a(q, n, 2048, "&deduction_type=");
        n = put_u(q, n, 2048, req->dwDeductionType);
        n = put_a(q, n, 2048, "&deduction_period=");
        n = put_u(q, n, 2048, req->dwDeductionPeriod);
        n = put_a(q, n, 2048, "&deduction_amount=");
        n = put_u(q, n, 2048, req->dwDeductionAmount);
        n = put_a(q, n, 2048, "&first_deduction_time=");
        put_w(q, n, 2048, req->wszFirstDeductionTime, 11);
    }

    char trace[33];
    snprintf(trace, sizeof trace, "%08x%08x%016llx", (unsigned)o->ticket, (unsigned)now, (unsigned long long)g_qid);
    put_a(rep->wszTraceId, 0, 33, trace);
    pthread_mutex_unlock(&g_lock);
    return rep->dwTicket;
}

SDK360_CALL uint32_t SDK360_Pay(SDK360_ORDER_REQ *fpOrderRequest, SDK360_ORDER_REP *fpOrderResponse,
                                SDK360_PAYSTATUS_CALLBACK fnPayStatusCallBack)
{
    (void)fnPayStatusCallBack; /* the order stays unpaid: its status never changes */
    if (!fpOrderResponse) return 0;
    return place_order(fpOrderRequest, fpOrderResponse);
}

typedef struct {
    SDK360_ORDER_REP rep;
    SDK360_ORDERRESULT_CALLBACK callback;
} order_result;

static void *deliver_result(void *arg)
{
    order_result *r = arg;
    r->callback(r->rep.dwTicket, &r->rep);
    free(r);
    return NULL;
}

/* the order is placed at once; its answer comes on another thread, as the SDK's does */
SDK360_CALL uint32_t SDK360_AsyncPay(SDK360_ORDER_REQ *fpOrderRequest, SDK360_ORDERRESULT_CALLBACK fnOrderResultCallback,
                                     SDK360_PAYSTATUS_CALLBACK fnPayStatusCallback)
{
    (void)fnPayStatusCallback; /* the order stays unpaid: its status never changes */
    order_result *r = malloc(sizeof *r);
    if (!r) return 0;
    uint32_t ticket = place_order(fpOrderRequest, &r->rep);
    r->callback = fnOrderResultCallback;
    pthread_t thread;
    if (!fnOrderResultCallback) {
        free(r);
    } else if (pthread_create(&thread, NULL, deliver_result, r) == 0) {
        pthread_detach(thread);
    } else {
        deliver_result(r);
    }
    return ticket;
}

SDK360_CALL int32_t SDK360_CancelPay(uint32_t dwTicket)
{
    int32_t res = ERR_NOT_FOUND;
    pthread_mutex_lock(&g_lock);
    for (order *o = g_orders; o; o = o->next) {
        if (o->ticket == dwTicket && o->status == STATUS_WAIT_PAY) {
            o->status = STATUS_CANCELLED;
            res = ERR_OK;
            break;
        }
    }
    pthread_mutex_unlock(&g_lock);
    return res;
}

/* the task API answers through a handle holding a UTF-16 JSON body */
typedef struct {
    int32_t err;
    char msg[64];
    wchar16 *body;
} sdk_handle;

static sdk_handle *make_handle(int32_t err, const char *msg, const char *data)
{
    sdk_handle *h = calloc(1, sizeof *h);
    if (!h) return NULL;
    h->err = err;
    snprintf(h->msg, sizeof h->msg, "%s", msg);
    char json[160];
    int len = snprintf(json, sizeof json, "{\"errno\":%d,\"errmsg\":\"%s\",\"data\":%s}", (int)err, h->msg, data);
    h->body = calloc((size_t)len + 1, sizeof(wchar16));
    if (h->body) put_a(h->body, 0, (size_t)len + 1, json);
    return h;
}

/* checks the state and the timeout every task call takes; NULL when the call may go on */
static sdk_handle *check_task_call(int iSecondTimeOut)
{
    pthread_mutex_lock(&g_lock);
    int initialized = g_initialized;
    pthread_mutex_unlock(&g_lock);
    if (!initialized) return make_handle(ERR_NOT_INIT, "sdk not initialized", "null");
    if (iSecondTimeOut < 5 || iSecondTimeOut > 120) return make_handle(ERR_PARAM, "invalid timeout", "null");
    return NULL;
}

SDK360_CALL void *SDK360_GetTaskList(int iSecondTimeOut)
{
    sdk_handle *h = check_task_call(iSecondTimeOut);
    return h ? h : make_handle(ERR_OK, "", "[]");
}

SDK360_CALL void *SDK360_GenTaskOrder(const wchar16 *lpcwTaskId, const wchar16 *lpcwFactoryOrderId,
                                      const wchar16 *lpcwUserId, const wchar16 *lpcwProductId,
                                      const wchar16 *lpcwProductDescription, const wchar16 *lpcwExt,
                                      int iSecondTimeOut)
{
    (void)lpcwTaskId; (void)lpcwFactoryOrderId; (void)lpcwUserId;
    (void)lpcwProductId; (void)lpcwProductDescription; (void)lpcwExt;
    sdk_handle *h = check_task_call(iSecondTimeOut);
    return h ? h : make_handle(ERR_NOT_FOUND, "task not found", "null");
}

SDK360_CALL void *SDK360_GetTaskOrderStatus(int64_t i64TaskOrderId, const wchar16 *lpcwExt, int iSecondTimeOut)
{
    (void)i64TaskOrderId; (void)lpcwExt;
    sdk_handle *h = check_task_call(iSecondTimeOut);
    return h ? h : make_handle(ERR_NOT_FOUND, "task order not found", "null");
}

SDK360_CALL void *SDK360_GetTaskCenterList(int iSecondTimeOut)
{
    sdk_handle *h = check_task_call(iSecondTimeOut);
    return h ? h : make_handle(ERR_OK, "", "[]");
}

SDK360_CALL void *SDK360_GetBody(void *handle)
{
    return handle ? ((sdk_handle *)handle)->body : NULL;
}

SDK360_CALL int SDK360_GetErrno(void *handle)
{
    return handle ? ((sdk_handle *)handle)->err : ERR_PARAM;
}

/* 008 declares a string return: the marshaller frees the copy with free() under Mono */
SDK360_CALL char *SDK360_GetErrorMsg(void *handle)
{
    return strdup(handle ? ((sdk_handle *)handle)->msg : "invalid handle");
}

SDK360_CALL void SDK360_CloseHandle(void *handle)
{
    if (!handle) return;
    free(((sdk_handle *)handle)->body);
    free(handle);
}
