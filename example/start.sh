#!/usr/bin/env bash
# Startet die Beispiel-Website: baut das Projekt, legt die Website an und
# startet mono-fastcgi-server4 und nginx auf 127.0.0.1, bis das Skript beendet wird.
# Einstellungen: DF_PORT (8080), DF_SITE (Ordner der Website), DF_BENUTZER (angemeldetes Konto),
# DF_FEATURE=false (ohne das Feature "Dienstfahrten Listen").
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
PORT=${DF_PORT:-8080}
FCGI=$((PORT + 1))
SITE=${DF_SITE:-/tmp/dienstfahrten-site}
RUN=$SITE/run

dotnet build src/Dienstfahrten.csproj -c Release -nologo -v q >&2
rm -rf "$SITE"
mkdir -p "$SITE/bin" "$SITE/App_GlobalResources" "$SITE/_CONTROLTEMPLATES/15/Dienstfahrten/Dienstfahrten" "$SITE/_layouts/15/images" "$RUN"
cp src/bin/Release/net48/Dienstfahrten.dll src/bin/Release/net48/Microsoft.SharePoint.dll "$SITE/bin/"
cp src/ControlTemplates/Dienstfahrten/*.ascx "$SITE/_CONTROLTEMPLATES/15/Dienstfahrten/"
cp src/Dienstfahrten/*.ascx "$SITE/_CONTROLTEMPLATES/15/Dienstfahrten/Dienstfahrten/"
cp -r src/Layouts/Dienstfahrten "$SITE/_layouts/15/"
cp -r src/Images/Dienstfahrten "$SITE/_layouts/15/images/"
cp src/Resources/dienstfahrt.resx "$SITE/App_GlobalResources/"
cp example/*.aspx example/Global.asax "$SITE/"
sed -e "s|@SITE@|$SITE|g" -e "s|@SRC@|$ROOT/src|g" example/web.config > "$SITE/web.config"
if [ -n "${DF_BENUTZER:-}" ]; then
    sed -i "s|\"SP.CurrentUser\" value=\"[^\"]*\"|\"SP.CurrentUser\" value=\"$DF_BENUTZER\"|" "$SITE/web.config"
fi
if [ -n "${DF_FEATURE:-}" ]; then
    sed -i "s|\"FeatureAktivieren\" value=\"[^\"]*\"|\"FeatureAktivieren\" value=\"$DF_FEATURE\"|" "$SITE/web.config"
fi
sed -e "s|@RUN@|$RUN|g" -e "s|@SITE@|$SITE|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI|g" example/nginx.conf > "$RUN/nginx.conf"

fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI > "$RUN/mono.log" 2>&1 &
MONO=$!
nginx -c "$RUN/nginx.conf" -p "$RUN" &
NGINX=$!
trap 'kill $MONO $NGINX 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
echo "Dienstfahrten: http://127.0.0.1:$PORT/Dienstfahrten.aspx"
echo "Liste:         http://127.0.0.1:$PORT/DienstfahrtenListe.aspx"
wait
