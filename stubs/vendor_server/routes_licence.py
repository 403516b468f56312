"""Licence and login answers of the ledger service. A licence server stand-in always refuses,
in the form the program treats as refused ("none")."""

CHARSET = 'cp949'


def refuse(req):
    return 'none'


ROUTES = {
    'checkZalveNixPersonInChargeCodeByEW3.php': refuse,
    'checkZalveNixPersonInChargeCodeByEW2.php': refuse,
    'zalvenixWebLoginChkByEW2.php': refuse,
    'zalvenixLoginChk2.php': refuse,
}
