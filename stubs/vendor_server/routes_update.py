"""The update server of the updater (002_beldeLor): its web folder zalveNixWeb/ is the folder given
by --updates DIR, laid out as on the vendor's server:

  DIR/zalvenixUpdateNotice.htm    the notice the updater shows (text in code page 949, as it reads it)
  DIR/zalvenixUpdateFileList.htm  one line per file, `fileName:source=version;`, where fileName is
                                  the path in the program folder (sub-folder\\file), source the path
                                  under updateFile/, and version any text; the updater fetches a
                                  file whose version differs from the one it recorded. The list ends
                                  with `zalvenixUpdate.OK:zalvenixUpdate.OK=N;` (its version is never
                                  recorded, so it is fetched each time and the download completes).
  DIR/zalvenixVersion.html        the version page the updater reads after an update
  DIR/updateFile/...              the files (ManualUpdate.exe too, for the manual update)

A file that is not there is a 404, which the updater reports as the server not answering."""
import os
from urllib.parse import unquote


def serve(req, name):
    base = os.path.realpath(req.server.updates_dir or '.')
    path = os.path.realpath(os.path.join(base, name.replace('\\', '/')))
    if not path.startswith(base + os.sep) or not os.path.isfile(path):
        return None
    with open(path, 'rb') as f:
        return f.read()


def update_file(req):
    return serve(req, 'updateFile/' + unquote(req.path.split('/updateFile/', 1)[1]))


ROUTES = {
    'zalvenixUpdateNotice.htm': lambda req: serve(req, 'zalvenixUpdateNotice.htm'),
    'zalvenixUpdateFileList.htm': lambda req: serve(req, 'zalvenixUpdateFileList.htm'),
    'zalvenixVersion.html': lambda req: serve(req, 'zalvenixVersion.html'),
    '/zalveNixWeb/updateFile/': update_file,
}
