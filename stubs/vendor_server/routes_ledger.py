"""The ledger vendor's partner, SMS and registration services, as the accounting program's
FormPersonInChargeMode, FormSendSMS, FormRechargeSMS and FormRegister call them.

State is the file ledger.json in the server's data folder:
  partners: {code: {"name": partner name, "facilities": {userid: {username, usermemo, partnermemo, tel, region}}}}
  points:   {facility id: SMS point balance}   (billing: 0 unless a test's own call sets it)
  sms:      [{id, sendNumber, toNumber, sendText}]   the messages the gateway has taken
/test/ledger is for the tests only: GET answers the state as JSON, POST (a JSON body) replaces its parts.
Registration is a licence check and always refuses ("NE"); topping up SMS points is billing and
is always unpaid ("none")."""
import json, os

CHARSET = 'cp949'

SMS_PRICE = 30


def path(req):
    return os.path.join(req.server.data_dir, 'ledger.json')


def load(req):
    state = {'partners': {}, 'points': {}, 'sms': []}
    if os.path.exists(path(req)):
        with open(path(req), encoding='utf-8') as f:
            state.update(json.load(f))
    return state


def save(req, state):
    os.makedirs(req.server.data_dir, exist_ok=True)
    with open(path(req), 'w', encoding='utf-8') as f:
        json.dump(state, f, ensure_ascii=False)


# ---- partners ----

def facility_list(req):
    partner = load(req)['partners'].get(req.param('personInChargeCode').strip())
    if not partner:
        return 'none'
    return ''.join('%s#1>%s#2>%s#3>%s#4>%s#5>%s;' % (uid, f.get('username', ''), f.get('usermemo', ''), f.get('partnermemo', ''),
                                                  f.get('tel', ''), f.get('region', ''))
                   for uid, f in partner['facilities'].items())


def partner_name(req):
    partner = load(req)['partners'].get(req.param('personInChargeCode').strip())
    return partner['name'] if partner else ''


def update_facility(req):
    state = load(req)
    for partner in state['partners'].values():
        f = partner['facilities'].get(req.param('userSN'))
        if f is not None:
            f.update(tel=req.param('rTel'), usermemo=req.param('userMemo'), partnermemo=req.param('partnerMemo'),
                     region=req.param('rRegion'))
            save(req, state)
            return 'ok'
    return 'none'


# ---- SMS ----

def now_point(req):
    return str(load(req)['points'].get(req.param('id'), 0))


def send_sms(req):
    state = load(req)
    point = state['points'].get(req.param('id'), 0)
    if point < SMS_PRICE or not req.param('toNumber'):
        return 'none'
    state['points'][req.param('id')] = point - SMS_PRICE
    state['sms'].append({k: req.param(k) for k in ('id', 'sendNumber', 'toNumber', 'sendText')})
    save(req, state)
    return 'ok'


def test_ledger(req):
    state = load(req)
    if req.method == 'POST':
        state.update(json.loads(req.body.decode('utf-8')))
        save(req, state)
    return json.dumps(state, ensure_ascii=False).encode('utf-8')


ROUTES = {
    'checkZalveNixPersonInChargeCode2ByEW.php': facility_list,
    'getZalveNixPersonInChargeName.php': partner_name,
    'updateNDataByEW.php': update_facility,
    'getNowPointByEW.php': now_point,
    'sendSMSbyZalveNixEW.php': send_sms,
    'rechargeSMSbyZalveNixEW.php': lambda req: 'none',
    'zalvenixUserChkByEW.php': lambda req: 'NE',
    '/test/ledger': test_ledger,
}
