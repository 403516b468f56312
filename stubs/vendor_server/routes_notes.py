"""The sticky-note program's services: its sync service (CDBNet, reached at the address the
ZALVENIX_NOTES_URL setting names) and the QQ and WeChat sign-in (CLoginQQ, CLoginWX, reached
through http_proxy). Users and their notes are kept in memory, per user id."""
import hashlib, json, time, uuid
from urllib.parse import quote

USERS = {}    # (open_type, unionid or open_id) -> uid
NOTES = {}    # uid -> {list_id: note}
GRANTS = {}   # sign-in code or token -> (service, client id)


def now():
    return time.strftime('%Y-%m-%d %H:%M:%S')


def md5(text):
    return hashlib.md5(text.encode('utf-8')).hexdigest()


def answer(err_code=0, err_msg='', **fields):
    return json.dumps(dict(err_code=err_code, err_msg=err_msg, **fields), ensure_ascii=False)


# ---- sync service ----

def log(req):
    key = (req.param('open_type'), req.param('unionid') or req.param('open_id'))
    if not key[1]:
        return answer(1, 'open_id missing')
    uid = USERS.setdefault(key, 10001 + len(USERS))
    NOTES.setdefault(uid, {})
    return answer(uid=uid)


def user_notes(req):
    try:
        return NOTES.get(int(req.param('uid')))
    except ValueError:
        return None


def add_list(req):
    notes, list_id, content = user_notes(req), req.param('list_id'), req.param('content')
    if notes is None or not list_id:
        return answer(1, 'unknown user or list_id')
    if list_id in notes:
        return answer(4, 'list_id exists')
    if req.param('checksum') != md5(content):
        return answer(3, 'checksum')
    t = now()
    notes[list_id] = dict(content=content, state=0, create_time=t, modify_time=t, client_time=req.param('client_time'))
    return answer()


def change(req, content=None, state=None):
    """mod_list sends the new content and its checksum; the state calls send the checksum of the
    content they hold, which has to be the stored one."""
    notes = user_notes(req)
    note = notes.get(req.param('list_id')) if notes is not None else None
    if note is None:
        return answer(2, 'no such list')
    if req.param('checksum') != md5(note['content'] if content is None else content):
        return answer(3, 'checksum')
    if content is not None:
        note['content'] = content
    if state is not None:
        note['state'] = state
    note['modify_time'] = now()
    note['client_time'] = req.param('client_time')
    return answer()


def query_num(req):
    notes = user_notes(req)
    if notes is None:
        return answer(1, 'unknown user')
    state, start, end = req.param('state'), req.param('start_time'), req.param('end_time')
    ids = [k for k, n in notes.items()
           if (state not in ('0', '1', '2') or n['state'] == int(state))
           and (not start or start <= n['modify_time']) and (not end or n['modify_time'] <= end)]
    return answer(total_num=len(ids), list_ids=ids)


def query_list(req):
    notes = user_notes(req)
    note = notes.get(req.param('list_id')) if notes is not None else None
    if note is None:
        return answer(2, 'no such list')
    return answer(**note)


# ---- sign-in (QQ and WeChat): the page goes straight on to the return address with a code ----

def grant(service, client):
    code = uuid.uuid4().hex
    GRANTS[code] = (service, client)
    return code


def user_of(service, client):
    openid = md5(service + client).upper()
    return dict(openid=openid, unionid=md5('union' + openid), nickname=service + ' user')


def sign_in_page(req, service, client):
    target = '%s?code=%s&state=%s' % (req.param('redirect_uri'), grant(service, client), quote(req.param('state')))
    return '<html><head><meta http-equiv="refresh" content="0;url=%s"></head><body><a href="%s">%s</a></body></html>' % (target, target, target)


def qq_authorize(req):
    return sign_in_page(req, 'QQ', req.param('client_id'))


def qq_token(req):
    grant_of = GRANTS.pop(req.param('code'), None)
    if grant_of is None or grant_of[0] != 'QQ':
        return 'callback( {"error":100019,"error_description":"code to access token error"} );'
    return 'access_token=%s&expires_in=7776000&refresh_token=%s' % (grant('QQ', grant_of[1]), uuid.uuid4().hex)


def qq_me(req):
    client = GRANTS.get(req.param('access_token'), ('', ''))[1]
    if not client:
        return 'callback( {"error":100016,"error_description":"access token check failed"} );'
    return 'callback( %s );' % json.dumps(dict(client_id=client, openid=user_of('QQ', client)['openid']))


def qq_user_info(req):
    client = GRANTS.get(req.param('access_token'), ('', ''))[1]
    user = user_of('QQ', client)
    if not client or req.param('openid') != user['openid']:
        return json.dumps(dict(ret=-1, msg='client request\'s parameters are invalid, invalid openid'))
    return json.dumps(dict(ret=0, msg='', is_lost=0, nickname=user['nickname'], gender='男', province='',
                           city='', year='', figureurl='', figureurl_2='', figureurl_qq_2=''), ensure_ascii=False)


def wx_qrconnect(req):
    return sign_in_page(req, 'WX', req.param('appid'))


def wx_token(req):
    grant_of = GRANTS.pop(req.param('code'), None)
    if grant_of is None or grant_of[0] != 'WX':
        return json.dumps(dict(errcode=40029, errmsg='invalid code'))
    user = user_of('WX', grant_of[1])
    return json.dumps(dict(access_token=grant('WX', grant_of[1]), expires_in=7200, refresh_token=uuid.uuid4().hex,
                           openid=user['openid'], scope='snsapi_login', unionid=user['unionid']))


def wx_user_info(req):
    client = GRANTS.get(req.param('access_token'), ('', ''))[1]
    user = user_of('WX', client)
    if not client or req.param('openid') != user['openid']:
        return json.dumps(dict(errcode=40003, errmsg='invalid openid'))
    return json.dumps(dict(user, sex=1, province='', city='', country='', headimgurl='', privilege=[]))


ROUTES = {
    '/log': log,
    '/add_list': add_list,
    '/mod_list': lambda req: change(req, content=req.param('content')),
    '/done_list': lambda req: change(req, state=1),
    '/del_list': lambda req: change(req, state=2),
    '/recover_list': lambda req: change(req, state=0),
    '/query_num': query_num,
    '/query_list': query_list,
    '/oauth2.0/authorize': qq_authorize,
    '/oauth2.0/token': qq_token,
    '/oauth2.0/me': qq_me,
    '/user/get_user_info': qq_user_info,
    '/connect/qrconnect': wx_qrconnect,
    '/sns/oauth2/access_token': wx_token,
    '/sns/userinfo': wx_user_info,
}
