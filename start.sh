#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080/ (nginx in front of Mono's FastCGI server).
cd "$(dirname "$0")" || exit 1
dotnet build src/WebApplication1 || exit 1
fastcgi-mono-server4 /applications=/:"$PWD"/src/WebApplication1 /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD"/ -c nginx.conf
