#!/bin/bash
# Starts SoltaLia here as its application would, with its stand-ins: builds SoltaLia.exe and the
# stand-ins WinRAR.exe and DorreTra.exe (stubs/), serves the update folder NewVersion/ over FTP
# (Debian's pyftpdlib) and a page for the network check (python's http.server), both on 127.0.0.1,
# lays out a program folder with settings that point at them and runs SoltaLia.exe with the
# arguments given, e.g. DorreTra.zip, DorreTraLaptopOrder.zip or notes.txt.
# SOLTALIA_HOME names the folder to use (default: a new one in /tmp); its path must hold no "_".
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
home=${SOLTALIA_HOME:-$(mktemp -d /tmp/soltalia.XXXXXX)}
app=$home/app
ftp=$home/ftp
ftp_port=${FTP_PORT:-2121}
http_port=${HTTP_PORT:-8021}
mkdir -p "$app" "$ftp/NewVersion" "$home/old" "$home/new"

dotnet build "$root/src/SoltaLia.csproj" -nologo -v q -o "$app" >"$home/build.log"
mcs -out:"$app/WinRAR.exe" "$root/stubs/WinRAR.cs"
for name in DorreTra DorreTraLaptopOrder; do
    mcs -out:"$home/old/$name.exe" "$root/stubs/DorreTra.cs"
    cp "$home/old/$name.exe" "$app/"
    mcs -define:UPDATED -out:"$home/new/$name.exe" "$root/stubs/DorreTra.cs"
    bsdtar -a -cf "$ftp/NewVersion/$name.zip" -C "$home/new" "$name.exe"
done
echo "not an archive" >"$ftp/NewVersion/notes.txt"
sed -i -e "s#@203.0.113.10/#@127.0.0.1:$ftp_port/#" -e "s#http://www.google.com#http://127.0.0.1:$http_port/#" \
    "$app/SoltaLia.exe.config"

/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$ftp_port" -u ftp-user -P '<ftp-password>' -d "$ftp" >"$home/ftp.log" 2>&1 &
ftp_pid=$!
/usr/bin/python3 -m http.server "$http_port" --bind 127.0.0.1 -d "$ftp" >"$home/http.log" 2>&1 &
http_pid=$!
trap 'kill $ftp_pid $http_pid' EXIT
for port in "$ftp_port" "$http_port"; do
    until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
done

cd "$app"
MONO_IOMAP=all mono SoltaLia.exe "$@"
