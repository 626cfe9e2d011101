#!/usr/bin/env bash
# Installs the Debian packages the application runs on: Mono (runtime and ASP.NET FastCGI host), nginx, PostgreSQL.
set -euo pipefail
pkgs=(mono-complete mono-fastcgi-server4 nginx postgresql curl)
have=$(dpkg-query -W -f='${Status}\n' "${pkgs[@]}" 2>/dev/null | grep -c 'install ok installed' || true)
if [ "$have" -ne "${#pkgs[@]}" ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -q
    apt-get install -y -q "${pkgs[@]}"
fi
