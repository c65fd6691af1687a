#!/usr/bin/env bash
# Builds the project, assembles the site in out/site and starts it in the background:
# MariaDB with the module's schema, fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on
# 127.0.0.1:8080 -> http://127.0.0.1:8080/Default.aspx . "start.sh stop" ends the processes it started.
# A start copies over what is there: it never deletes out/site nor the module's Trial.txt, and it
# keeps the site's CSS/Module.css, where Option Settings saves the module's style.
set -e
cd "$(dirname "$0")"
out=$PWD/out
site=$out/site
module=$site/DesktopModules/GalroVo_SlideoutModule

stop() {
    for name in nginx fastcgi; do
        if [ -f "$out/$name.pid" ]; then
            kill "$(cat "$out/$name.pid")" 2>/dev/null || true
            rm -f "$out/$name.pid"
        fi
    done
}
stop
[ "$1" = stop ] && exit 0

dotnet build GalroVo.sln
(cd stubs && npm install --no-audit --no-fund)

mkdir -p "$site/bin" "$module" "$site/Resources/Shared/Scripts/jquery" "$out/nginx-tmp"
cp -r stubs/site/. "$site/"
(cd GalroVo.SlideoutModule/src && find . -type f ! -name '*.cs' ! -path ./CSS/Module.css -exec cp --parents {} "$module/" \;)
[ -f "$module/CSS/Module.css" ] || cp GalroVo.SlideoutModule/src/CSS/Module.css "$module/CSS/"
cp GalroVo.SlideoutModule/bin/Debug/net48/*.dll "$site/bin/"
cp stubs/node_modules/jquery/dist/jquery.min.js "$site/Resources/Shared/Scripts/jquery/"

service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS dnn; CREATE USER IF NOT EXISTS 'dnn'@'localhost' IDENTIFIED BY 'dnn'; GRANT ALL ON dnn.* TO 'dnn'@'localhost';"
sed -e 's/{databaseOwner}/dnn./g' -e 's/{objectQualifier}/dnn_/g' GalroVo.SlideoutModule/src/01.00.00.SqlDataProvider | mariadb dnn
mariadb dnn < stubs/site/ModuleSettings.sql

MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:9000 > "$out/fastcgi.log" 2>&1 &
echo $! > "$out/fastcgi.pid"
nginx -p "$site/" -c "$site/nginx.conf" -e "$out/nginx-error.log"

for i in $(seq 120); do
    if curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx; then
        echo "Site running at http://127.0.0.1:8080/Default.aspx"
        exit 0
    fi
    sleep 1
done
echo "The site did not answer; see out/fastcgi.log" >&2
exit 1
