#!/bin/bash
# Starts or stops the Planning Connector web service: fastcgi-mono-server4 (ASP.NET under Mono)
# behind nginx on 127.0.0.1 (FastCGI on PORT + 1).   ./site.sh start [PORT]   (default 8080; build first with ./test.sh)
#                              ./site.sh stop
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
SITE="$ROOT/GALRENO.Web.Connectors.Planning/site"
RUN="$SITE/App_Data/run"
PORT="${2:-${SITE_PORT:-8080}}"

stop() {
	for p in nginx fastcgi; do
		[ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
		rm -f "$RUN/$p.pid"
	done
}

case "$1" in
start)
	stop
	mkdir -p "$SITE/bin" "$RUN"
	cp "$ROOT"/GALRENO.Web.Connectors.Planning/bin/Debug/net48/*.dll "$SITE/bin/"
	# The documents that the service's binding Locations name (wsdl/) and its schemas (xsd/).
	mono "$ROOT/GALRENO.Web.Connectors.Planning/wsdlexport/bin/Debug/net48/WsdlExport.exe" "$SITE/bin" "$SITE" > /dev/null
	# The stand-in Uni-form database, prepared for the connector by the deployment tool's console.
	if [ ! -f "$SITE/App_Data/uniform.db" ]; then
		sqlite3 "$SITE/App_Data/uniform.db" < "$ROOT/stubs/uniform.sql"
		(cd "$ROOT/GALRENO.Deployment.Console/bin/Debug/net48" && xvfb-run -a mono ConnectorDatabaseConfigurationConsole.exe uniform uniform "$SITE/App_Data/uniform.db")
	fi
	cd "$SITE"
	MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$((PORT + 1)) \
		> "$RUN/fastcgi.log" 2>&1 &
	echo $! > "$RUN/fastcgi.pid"
	cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
	access_log off;
	client_body_temp_path $RUN;
	fastcgi_temp_path $RUN;
	server {
		listen 127.0.0.1:$PORT;
		root $SITE;
		location / {
			fastcgi_pass 127.0.0.1:$((PORT + 1));
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
CONF
	nginx -c "$RUN/nginx.conf"
	for i in $(seq 1 30); do (exec 3<>/dev/tcp/127.0.0.1/$((PORT + 1))) 2>/dev/null && break; sleep 1; done
	echo "Planning Connector: http://127.0.0.1:$PORT/PlanningConnectorService.asmx"
	;;
stop)
	stop
	;;
*)
	echo "usage: $0 start [PORT] | stop"; exit 2;;
esac
