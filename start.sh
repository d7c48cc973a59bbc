#!/usr/bin/env bash
# Builds SUIE, lays out the example site as SharePoint lays it out (site/), and serves its example page
# on 127.0.0.1 with mono-fastcgi-server4 behind nginx. Usage: ./start.sh [port], 8080 by default.
# Stops both servers when it is stopped (Ctrl-C or SIGTERM).
set -euo pipefail
port=${1:-8080}
top=$(cd "$(dirname "$0")" && pwd)
site=$top/site
layouts=$site/14/TEMPLATE/LAYOUTS/SUIE
controltemplates=$site/14/TEMPLATE/CONTROLTEMPLATES/SUIE
cd "$top"

npm install --no-package-lock --no-audit --no-fund --silent
dotnet build src/SUIE/SUIE.csproj -nologo -v q

rm -rf "$site/bin" "$site/14"
mkdir -p "$site/bin" "$layouts/scripts" "$controltemplates"
cp src/SUIE/bin/Debug/net48/SUIE.dll src/SUIE/bin/Debug/net48/Microsoft.SharePoint.dll "$site/bin/"
cp stubs/SharePoint/Site/* "$site/"
cp -r src/SUIE/Layouts/SUIE/. "$layouts/"
cp src/SUIE/Features/SUIEWebPartProvisioning/ControlTemplates/*.ascx "$controltemplates/"
cp node_modules/jquery/dist/node-jquery.min.js "$layouts/scripts/jquery-1.6.2.min.js"
tail -n +2 node_modules/jquery-ui/jquery-ui.js > "$layouts/scripts/jquery-ui-1.8.16.custom.min.js"
for theme in node_modules/jquery-ui/themes/*/; do
    folder=$layouts/css/jquery-ui/$(basename "$theme")
    mkdir -p "$folder"
    cp "$theme/jquery-ui.css" "$folder/jquery-ui-1.8.16.custom.css"
    cp -r "$theme/images" "$folder/"
done
ln -sfn 14/TEMPLATE/LAYOUTS "$site/_layouts"
ln -sfn 14/TEMPLATE/CONTROLTEMPLATES "$site/_CONTROLTEMPLATES"

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
user $(id -un);
daemon off;
pid $run/nginx.pid;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location /_layouts/ {
        }
        location = / {
            rewrite ^ /default.aspx last;
        }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$run/fastcgi.socket;
        }
    }
}
CONF

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=unix /filename="$run/fastcgi.socket" &
pids+=($!)
nginx -e "$run/error.log" -p "$run" -c "$run/nginx.conf" &
pids+=($!)
echo "SUIE example page: http://127.0.0.1:$port/"
wait
